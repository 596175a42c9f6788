/*
 * Boots the app. A GameObject carrying this component is created at startup, kept across scene
 * loads, and given child objects that host the audio, scene, native, ranking, share and ad
 * managers. User data is saved when a fade-out ends, when the app is paused and on quit.
 */
using UnityEngine;

public class MainManager : SingletonMonoBehaviour<MainManager>
{
    [RuntimeInitializeOnLoadMethod]
    private static void CreateSelf()
    {
        new GameObject("MainManager", typeof(MainManager));  
    }
    
    protected override void Init()
    {
        base.Init();
        DontDestroyOnLoad(this.gameObject);
        
        Time.timeScale = 1;
        Application.targetFrameRate = 60;

        var audioManagerObj = this.gameObject.CreateChild("AudioManager");
        audioManagerObj.AddComponent<BGMManager>();
        audioManagerObj.AddComponent<SEManager>();
        
        var sceneNavigatorObj = this.gameObject.CreateChild("SceneNavigator");
        sceneNavigatorObj.AddComponent<SceneNavigator>();

        var nativeManager = this.gameObject.CreateChild("NativeManager");
        // Added first, because the ranking and ad plugins call Java through its shared object.
        nativeManager.AddComponent<CommonNativeManager>();
        nativeManager.AddComponent<RankingManager>();
        nativeManager.AddComponent<ShareManager>();
        nativeManager.AddComponent<AdManager>();
        
        SceneNavigator.Instance.OnFinishedFadeOut += UserData.Save;
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        if(pauseStatus)
        {
            UserData.Save();
        }
    }
    
    private void OnApplicationQuit()
    {
        UserData.Save();
    }
}
