/*
 * Restores time scale 1, then fades to ModeSelect or LevelSelect according to the project
 * GameType. Any other type only plays the click sound.
 */
using UnityEngine;

public class ToStageSelectButtonAssistant : ButtonAssistant
{
    protected override void OnClick()
    {
        base.OnClick();
        
        Time.timeScale = 1f;
        
        if (UnityProjectSetting.Entity.GameType == GameType.ModeSelect)
        {
            SceneNavigator.Instance.MoveSceneFade("ModeSelect");
        }
        else if (UnityProjectSetting.Entity.GameType == GameType.LevelSelect)
        {
            SceneNavigator.Instance.MoveSceneFade("LevelSelect");
        }
    }
}
