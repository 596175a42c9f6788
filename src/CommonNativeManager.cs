/*
 * Owns the shared native bridge and reacts to scene loads. Init adds a CommonNativePlugin, and
 * every other plugin reaches its Java object through CommonAndroidPlugin. On each load this class
 * sends analytics events by build index, counts plays and may open the review prompt. It also asks
 * AdManager to refresh ads once the player has left Title at least once.
 */
using UnityEngine;

public class CommonNativeManager : SingletonMonoBehaviour<CommonNativeManager>
{
    private CommonNativePlugin _commonNativePlugin;
    
    private const string FLURRY_GAME_START_KEY = "T_GAME_START";
    private const string FLURRY_PLAY_COUNT_KEY_FORMAT = "PLAY_COUNT:{0}";
    private const string FLURRY_STAGE_CLEAR_KEY_FORMAT = "STAGE_{0}_CLEAR";

    public AndroidJavaObject CommonAndroidPlugin { get { return _commonNativePlugin.AndroidPlugin; } }
    
    protected override void Init()
    {
        base.Init();
        
        _commonNativePlugin = this.gameObject.AddComponent<CommonNativePlugin>();
        _commonNativePlugin.Init();
    }

    /// <summary>
    /// シーン読み込み時の処理
    /// </summary>
    private void OnLevelWasLoaded( int level )
    {
        Debug.Log("OnLevelWasLoaded + " + level);

        if(level == 2)//Load
        {
            _commonNativePlugin.ReportToFlurry(FLURRY_GAME_START_KEY);
        }
        else if(level == 3)//Game
        {
            // Runs on every load of index 3, including the reload after a lost life, so each
            // attempt counts as a play.
            UserData.PlayCount++;
            
            ReportPlayCountToFlurryIfneeded();
            
            // The flag was written by GameManager.End during the previous attempt, so the prompt
            // follows a record-setting run.
            if(CacheData.Entity.IsNewRecored)
            {
                ShowReviewPopUp();
            }
        }
        
        // TitleCount rises when SceneNavigator leaves Title; before that, AdManager.Start covers
        // the first scene.
        if(SceneNavigator.Instance.TitleCount != 0 )
        {
            AdManager.Instance.UpdateAdWithScene(SceneNavigator.Instance.CurrentSceneName);
        }
    }
    
    /// <summary>
    /// プレイ回数イベント送信
    /// </summary>
    private void ReportPlayCountToFlurryIfneeded()
    {
        var playCount = UserData.PlayCount;
        
        // Sampling gets sparser with each decade: every count up to 10, then 20, 30 … 100, then
        // 200 … 1000, and so on up to 100000 in steps of 10000. For example, 15 and 150 send
        // nothing, while 300 sends PLAY_COUNT:300. Counts above 100000 send nothing.
        if(playCount <= 10)
        {
            _commonNativePlugin.ReportToFlurry( string.Format(FLURRY_PLAY_COUNT_KEY_FORMAT, playCount));
        }
        else if(playCount <= 100 && playCount % 10 == 0)
        {
            _commonNativePlugin.ReportToFlurry( string.Format(FLURRY_PLAY_COUNT_KEY_FORMAT, playCount));
        }
        else if(playCount <= 1000 && playCount % 100 == 0)
        {
            _commonNativePlugin.ReportToFlurry( string.Format(FLURRY_PLAY_COUNT_KEY_FORMAT, playCount));
        }
        else if(playCount <= 10000 && playCount % 1000 == 0)
        {
            _commonNativePlugin.ReportToFlurry( string.Format(FLURRY_PLAY_COUNT_KEY_FORMAT, playCount));
        }
        else if(playCount <= 100000 && playCount % 10000 == 0)
        {
            _commonNativePlugin.ReportToFlurry( string.Format(FLURRY_PLAY_COUNT_KEY_FORMAT, playCount));
        }
    }
    
    public void ReportClearStageNo( int stageNo )
    {
        _commonNativePlugin.ReportToFlurry( string.Format(FLURRY_STAGE_CLEAR_KEY_FORMAT, stageNo) );
    }
    
    public void ShowAppStoreInApp( int id )
    {
        _commonNativePlugin.ShowAppStoreInApp(id);
    }

    public void ShowReviewPopUp()
    {
        _commonNativePlugin.ShowReviewPopUp();
    }
}
