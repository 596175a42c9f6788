/*
 * Shows the current stage's stored high score as time text, and keeps the object active only when
 * that value is below UserData.HIGH_SCOER_DEFALUT.
 */
using UnityEngine;
using UnityEngine.UI;

public class BestLabel : MonoBehaviour
{
    private void Start()
    {
        float highScore = UserData.GetHighScore(CacheData.Entity.StageNo);
        gameObject.SetActive(highScore < UserData.HIGH_SCOER_DEFALUT);
        GetComponent<Text>().text = StringUtility.TimeToText(highScore);
    }
}
