/*
 * Once at Start, writes the stage number into _textFormat, zero-padded to two digits, so 3 becomes
 * 03.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class GameStageNoLabel : MonoBehaviour
{
    [SerializeField]
    private string _textFormat = "{0}";

    private void Start()
    {
        UpdateText();
    }

    private void UpdateText()
    {
        GetComponent<Text>().text = string.Format(_textFormat, CacheData.Entity.StageNo.ToString("D2"));
    }
}
