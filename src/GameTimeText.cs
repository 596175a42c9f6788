/*
 * Every LateUpdate, after the frame's Update calls, writes GameManager's current time as text,
 * fetching the Text component on first use.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameTimeText : MonoBehaviour
{
    private Text _text;

    private void LateUpdate()
    {
        if (_text == null)
        {
            _text = GetComponent<Text>();
        }
        
        _text.text = StringUtility.TimeToText(GameManager.Instance.CurrentTime);
    }
}
