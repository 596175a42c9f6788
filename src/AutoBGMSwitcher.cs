/*
 * Chooses background music from the scene number, both shortly after Awake and on each later level
 * load. Scene 2 plays the in-game track, 3 the result track, and any other number the title track.
 */
using UnityEngine;

public class AutoBGMSwitcher : MonoBehaviour
{
    private void Awake()
    {
        StartCoroutine(this.DelayMethod(0.01f, () => ChangeBGM(SceneNavigator.Instance.CurrentSceneNo)));
    }

    private void OnLevelWasLoaded(int level)
    {
        ChangeBGM(level);
    }

    private void ChangeBGM(int sceneNo)
    {
        if (sceneNo == 2)
        {
            BGMManager.Instance.PlayBGM("BGM_InGame");
        }
        else if (sceneNo == 3)
        {
            BGMManager.Instance.PlayBGM("BGM_Result");
        }
        else
        {
            BGMManager.Instance.PlayBGM("BGM_Title");
        }
    }
}
