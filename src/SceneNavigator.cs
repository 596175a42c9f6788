/*
 * Handles fade transitions between scenes. MoveSceneFade stores the target and the scene being
 * left, counts departures from Title and starts the fade-out. FadeOutEnd then resets timeScale,
 * fires OnFinishedFadeOut, loads the target, frees assets and fades in. _isFading blocks a second
 * transition until FadeOutEnd runs, and FadeOutEnd does nothing unless a transition is in
 * progress.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// シーン管理クラス。シーン遷移やシーン情報の保持を行う。
/// </summary>
public class SceneNavigator : SingletonMonoBehaviour<SceneNavigator>
{
    public event Action OnFinishedFadeOut = () => { };

    private bool   _isFading;

    private string _afterSceneName  = string.Empty;
    /// <summary>
    /// AdManager reads this to skip a splash ad right after Title.
    /// </summary>
    private string _beforeSceneName = string.Empty;
    private int _titleCount;

    private FadeTransition _fadeTransition;

    public bool IsFading       { get { return _isFading; }       }
    public string BeforeSceneName { get { return _beforeSceneName; } }
    public string CurrentSceneName { get { return SceneManager.GetActiveScene().name; } }
    public int CurrentSceneNo { get { return SceneManager.GetActiveScene().buildIndex; } }
    public int TitleCount { get { return _titleCount; } }
    
    protected override void Init()
    {
        base.Init();
        _fadeTransition = this.gameObject.AddComponent<FadeTransition>();
    }
    
    public void AddScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName, LoadSceneMode.Additive);
    }

    private bool needToMoveLoadScene()
    {
        if (UnityProjectSetting.Entity.GameType != GameType.LevelSelect)
        {
            return false;
        }

        int tStageNo = CacheData.Entity.StageNo;
        
        if(tStageNo == 1 || (tStageNo - 1) % (UnityProjectSetting.Entity.LoadStageNo - 1) != 0)
        {
            return false;
        }

        if(!CurrentSceneName.AnyEqual("LevelSelect", "Result"))
        {
            return false;
        }
        
        if(CurrentSceneName == "Result" && !CacheData.Entity.IsClear)
        {
            return false;
        }
        
        return true;
    }
    
    /// <summary>
    /// フェードしながらシーンを移動する
    /// </summary>
    public void MoveSceneFade(string setSceneName)
    {
        if (_isFading) { return; }
        _isFading = true;

        _afterSceneName = setSceneName;
        _beforeSceneName = CurrentSceneName;

        // Only departures from Title count. CommonNativeManager waits for a nonzero count before
        // it refreshes ads on load.
        if(_beforeSceneName == "Title")
        {
            _titleCount++;
        }
        
        _fadeTransition.FadeOut();
    }

    /// <summary>
    /// フェードアウト終了時に呼ばれるメソッド
    /// </summary>
    public void FadeOutEnd()
    {
        if (!_isFading) { return; }
        
        // Reset so that a scene left while paused, as by the guide pause, does not open frozen.
        Time.timeScale = 1;
        // Fires before the load, while the old scene's objects still exist; MainManager hooks
        // UserData.Save here.
        OnFinishedFadeOut();
        SceneManager.LoadScene(_afterSceneName);
        Resources.UnloadUnusedAssets();
        GC.Collect();
        _isFading = false;
        _fadeTransition.FadeIn();
    }
}
