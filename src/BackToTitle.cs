/*
 * BackToTtle plays the button sound, updates ads only when _location is Game, and fades to Title.
 * Unlike BackTitleButtonAssistant, it writes no PlayerPrefs.
 */
using UnityEngine;

public class BackToTitle : MonoBehaviour
{
    public enum Location
    {
        Game,
        Result,
        StageSelect
    }

    [SerializeField]
    private Location _location;

    public void BackToTtle()
    {
        SEManager.Instance.PlaySE("SE_Button", 0f, 1f, 2f);
        
        if (_location == Location.Game)
        {
            AdManager.Instance.UpdateAdWithPause(false);
        }
        
        SceneNavigator.Instance.MoveSceneFade("Title");
    }
}
