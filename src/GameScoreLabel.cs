/*
 * Shows the score through _textFormat: it starts at 0, then rewrites the text whenever GameManager
 * raises OnChangeScore.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class GameScoreLabel : MonoBehaviour
{
    [SerializeField]
    private string _textFormat = "{0}";

    private void Start()
    {
        UpdateText(0);
        GameManager.Instance.OnChangeScore += UpdateText;
    }

    private void UpdateText(int score)
    {
        GetComponent<Text>().text = string.Format(_textFormat, score);
    }
}
