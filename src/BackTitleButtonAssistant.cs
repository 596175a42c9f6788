/*
 * On click, plays the base button sound and event, writes PLAY_TIMES 1 and SHOW_VIDEO 0 to
 * PlayerPrefs, updates ads only when _location is Game, then fades to the Title scene.
 */
using UnityEngine;

public class BackTitleButtonAssistant : ButtonAssistant
{
    public enum Location
    {
        Game,
        Result,
        StageSelect
    }

    [SerializeField]
    private Location _location;

    protected override void OnClick()
    {
        base.OnClick();
        
        PlayerPrefs.SetInt("PLAY_TIMES", 1);
        PlayerPrefs.SetInt("SHOW_VIDEO", 0);
        
        if (_location == Location.Game)
        {
            AdManager.Instance.UpdateAdWithPause(false);
        }
        
        SceneNavigator.Instance.MoveSceneFade("Title");
    }
}
