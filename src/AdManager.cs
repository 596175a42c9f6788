/*
 * Drives the ad layer from the game side. Scene names are mapped to ad scene numbers, each scene
 * change sends that number to AdPlugin, and a splash ad may follow for certain destinations. The
 * plugin is created in Init and checked in Start, which also hooks the leaderboard event and
 * applies the initial non-reviewing state for the scene already loaded. Movie ads span two calls:
 * ShowMovieAd stores the callback and stops BGM, and FinishedPlayingMovieAd later resumes BGM and
 * reports success through that callback.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

public class AdManager : SingletonMonoBehaviour<AdManager>
{
    private AdPlugin _adPlugin;

    private const string TITLE_HELP_SCENE_NAME = "TITLE_HELP_SCENE_NAME";
    private const string PAUSE_SCENE_NAME = "PAUSE_SCENE_NAME";
    /// <summary>
    /// Several names share a number. LevelSelect and ModeSelect both map to 1, so the splash rule
    /// treats them alike. The help and pause entries are looked up through the two constants rather
    /// than through real scene names.
    /// </summary>
    private static readonly Dictionary<string, int> SCENE_NO_DICT_FOR_AD = new Dictionary<string, int>
    {
        {"Title", 0},
        {"LevelSelect", 1},
        {"ModeSelect", 1},
        {"Load", 2},
        {"Game", 3},
        {"Result", 4},
        {TITLE_HELP_SCENE_NAME, 1000},
        {PAUSE_SCENE_NAME, 10000}
    };

    private Action<bool> _callbackMovieAd;
    
    private bool _isPreparedMovieAd;
    /// <summary>
    /// Starts true, but Start sets it false through OnInitNative("false"). It stays true only when
    /// Start returns early because no plugin exists.
    /// </summary>
    private bool _isRevewing = true;

    public bool IsRevewing { get { return _isRevewing; } }
    public bool IsPreparedMovieAd { get { return _isPreparedMovieAd; } }
    
    protected override void Init()
    {
        base.Init();
        
        _adPlugin = this.gameObject.AddComponent<AdPlugin>();
        _adPlugin.Init();
    }

    private void Start()
    {
        if(!_adPlugin)
        {
            return;
        }

        RankingManager.Instance.OnShowLeaderBoard += _adPlugin.AddAdToLeaderBoard;
        
        OnInitNative( "false" );
    }

    private void OnInitNative( string isRevewing )
    {
        // Only the exact text "true" sets the flag; any other string, including null, clears it.
        _isRevewing = isRevewing == "true";
        
        // The initial ad update passes canSplash as false, so no splash ad appears on the first
        // scene.
        UpdateAdWithScene(SceneNavigator.Instance.CurrentSceneName, false);
        Debug.Log( "OnInitNative : " + _isRevewing);
    }

    private void PreparedMovieAd( string log )
    {
        Debug.Log("PreparedMovieAd : " + _isRevewing);
        
        _isPreparedMovieAd = true;
    }

    private void FinishedPlayingMovieAd( string isSuccessText )
    {
        var isSuccess = isSuccessText == "true";
        Debug.Log("FinishedPlayingMovieAd : " + isSuccess);
        
        // Cleared before the callback runs, so IsPreparedMovieAd is already false for any code the
        // callback starts.
        _isPreparedMovieAd = false;
        
        BGMManager.Instance.Resume();
        
        if(_callbackMovieAd == null)
        {
            Debug.Log("_callbackMovieAdがNull!");
            return;
        }
        _callbackMovieAd(isSuccess);
    }
    
    private void ShowSplashAdIfNeeded( int sceneNo  )
    {
        // A scene reached directly from Title never gets a splash.
        if(SceneNavigator.Instance.BeforeSceneName == "Title")
        {
            return;
        }
        
        // Only numbers 0, 1 and 4 qualify. For example, going from Result to LevelSelect (1) shows
        // a splash, while going back to Game (3) or opening pause (10000) does not.
        if(
            sceneNo != SCENE_NO_DICT_FOR_AD["Title"] &&
            sceneNo != SCENE_NO_DICT_FOR_AD["Result"] &&
            sceneNo != SCENE_NO_DICT_FOR_AD["ModeSelect"]
            )
        {
            return;
        }
        
        _adPlugin.ShowSplashAd( sceneNo, UserData.PlayCount );
    }
    
    //--------------------外部から呼び出せるメソッド
    
    public void UpdateAdWithScene( string sceneName, bool canSplash  = true )
    {
        if(!_adPlugin)
        {
            return;
        }
        
        var sceneNo = SCENE_NO_DICT_FOR_AD.GetValueOrDefault( sceneName);
        
        _adPlugin.UpdateAdByScene( sceneNo );
        
        if(canSplash)
        {
            ShowSplashAdIfNeeded(sceneNo);
        }
    }
    
    public void UpdateAdWithTitleHelp()
    {
        UpdateAdWithScene(TITLE_HELP_SCENE_NAME, true);
    }
    
    public void UpdateAdWithPause(bool isPause)
    {
        // Unpausing maps back to the Game name, so it re-sends scene number 3 to the plugin.
        UpdateAdWithScene(isPause ? PAUSE_SCENE_NAME : "Game", true);
    }
    
    public void ShowWallAd()
    {
        _adPlugin.ShowWallAd();
    }
    
    public void ShowMovieAd( Action<bool> callback )
    {
        // A later call replaces the stored callback, so only the latest one runs when playback
        // finishes.
        _callbackMovieAd = callback;
        
        BGMManager.Instance.StopBGM();
        
        _adPlugin.ShowMovieAd();
    }
}
