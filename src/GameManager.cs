/*
 * Runs one attempt at a stage. Init loads the stage, restores the respawn area and time after a
 * lost life, places the somen and camera, and dims used life icons. Update counts the clear time
 * and ends the run after two seconds outside every area. End records the result and, after a
 * delay, reloads Game to respawn, opens the movie ad window, or goes to Result. Lives are kept in
 * PlayerPrefs "PLAY_TIMES" (1 to 3), and the respawn area and time are carried through CacheData
 * across the reload.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// ゲームの進行を管理
/// </summary>
public class GameManager : SingletonMonoBehaviour<GameManager>
{
    public event Action<bool> OnGameEnd = (bool a) => { };
    public event Action<int>  OnChangeScore = (int a) => {};

    [SerializeField] private GameObject tapZone = null;
    [SerializeField] private Image[] lifeIcon = null;
    [SerializeField] private Sprite lifeOff = null;
    
    [SerializeField] private ButtonAssistant _guideButtonAssistant = null;
    
    private bool _isPlayingGame;

    private float _time;
    private float _courseOutTime;

    public GameObject GetTapZone { get { return tapZone; } }
    public bool IsPlayingGame { get { return _isPlayingGame; } set { _isPlayingGame = value; } }
    public float CurrentTime { get { return _time; } }

    private bool _isRespawn;

    protected override void Init()
    {
        base.Init();
        
        _isPlayingGame = false;
        CacheData.Entity.IsClear = false;

        var tSceneName = SceneManager.GetActiveScene().name;
        // In the Game scene the stage prefab is picked by the cached stage number. A scene named
        // like "Stage12" instead sets the stage number to 12 from its name, and a non-numeric
        // suffix makes int.Parse throw.
        if(tSceneName == "Game")
        {
            Instantiate(Resources.Load<GameObject>("Prefab/Stage/Stage" + CacheData.Entity.StageNo.ToString()));
        }
        else
        {
            CacheData.Entity.StageNo = int.Parse(tSceneName.Substring("Stage".Length));
        }

        // -1 means a fresh start; any other value was set by the retry path in End.
        _isRespawn = CacheData.Entity.RespawnAreaNo != -1;
        if(_isRespawn)
        {
            MapManager.Instance.SetAreaNo(CacheData.Entity.RespawnAreaNo);

            _time = CacheData.Entity.CurrentTime;
        }
        // Reset right away, so the next load starts fresh unless End sets it again.
        CacheData.Entity.RespawnAreaNo = -1;
            
        if(Application.isPlaying)
        {
            Instantiate(Resources.Load<GameObject>("Prefab/Object/Somen"));
            Somen.Instance.transform.position = MapManager.Instance.SpawnSomenPostion;
        }

        // Must come after SetAreaNo so the camera starts at the restored area.
        CameraController.Instance.InitPostion(MapManager.Instance.CurrentAreaChecker);

        var tPlayTimes = PlayerPrefs.GetInt("PLAY_TIMES", 1);
        // PLAY_TIMES of 1 shows all icons, 2 dims the first and 3 dims the first two.
        if(tPlayTimes == 2)
        {
            lifeIcon[0].sprite = lifeOff;
        }
        else if(tPlayTimes == 3)
        {
            lifeIcon[0].sprite = lifeOff;
            lifeIcon[1].sprite = lifeOff;
        }
    }

    private void Update()
    {
        if(!_isPlayingGame)
        {
            return;
        }

        // Time is capped at the default high score value.
        _time = Mathf.Min(_time + Time.deltaTime, UserData.HIGH_SCOER_DEFALUT);

        if(MapManager.Instance.CurrentAreaNo == -1)
        {
            _courseOutTime += Time.deltaTime;
        }
        else
        {
            _courseOutTime = 0;
        }

        // _courseOutTime only grows while no area holds the somen, so leaving the course for less
        // than two seconds does not end the run.
        if(2 <= _courseOutTime)
        {
            End(false);
        }
    }

    public void Begin()
    {
        _isPlayingGame = true;

        _guideButtonAssistant.onClick += () => { OnShowGuide(); };
    }
    
    public void End(bool isClear)
    {
        // This guard makes the end logic run once per attempt; later calls, from Update or
        // elsewhere, return at once.
        if(!_isPlayingGame)
        {
            return;
        }
        
        _isPlayingGame = false;
        OnGameEnd(isClear);

        if(isClear)
        {
            var tStageNo = CacheData.Entity.StageNo;
            var tCurrentHighScore = UserData.GetHighScore(tStageNo);

            // Keeps the lower time. With a stored 30.0 and a run of 28.5, 28.5 is saved and the
            // new-record flag is set; an equal time is not a record.
            UserData.HighScoreDict[tStageNo.ToString()] =_time < tCurrentHighScore ? _time : tCurrentHighScore;

            // A time of 28.537 becomes 2853.7 here. RankingManager then multiplies by 10 and drops
            // the last digit, giving 28530, which RankingPlugin floors to an int.
            RankingManager.Instance.ReportScore(CacheData.Entity.StageNo, _time * 100);

            CacheData.Entity.IsNewRecored = _time < tCurrentHighScore;
        }
        else
        {
            CacheData.Entity.IsNewRecored = false;
        }
        
        CacheData.Entity.IsClear = isClear;
        CacheData.Entity.CurrentTime = _time;
        
        float tDelayTime = 0;
        if(isClear)
        {
            BGMManager.Instance.FadeOutBGM(string.Empty);

            float tWaitTime = 0.5f;
            
            StartCoroutine(this.DelayMethod(tWaitTime, () => {
                // SE再生
                SEManager.Instance.PlaySE("SE_Clear",0f,1.0f,1.0f);
                
                ClearLogo.Instance.Show();
            }));
            
            // On a clear the scene change waits 3 seconds, which leaves 2.5 seconds after the logo
            // appears.
            tDelayTime = 2.5f + tWaitTime;
        }
        else
        {
            BGMManager.Instance.StopBGM();

            // SE再生
            SEManager.Instance.PlaySE("SE_GameOver",0f,1.0f,1.0f);
            
            tDelayTime = 2.25f;
        }
        
        var playTimes = PlayerPrefs.GetInt("PLAY_TIMES", 1);

        // On a miss with lives left, the icon for the life just lost fades (index 0 on the first
        // miss, 1 on the second) and the Game scene reloads at the respawn area.
        if(playTimes < 3 && !isClear)
        {
            if(playTimes == 1)
            {
                StartCoroutine(FadeLife(0));
            }
            else if(playTimes == 2)
            {
                StartCoroutine(FadeLife(1));
            }

            StartCoroutine(this.DelayMethod(tDelayTime, () => {
                PlayerPrefs.SetInt("PLAY_TIMES", playTimes + 1);
    
                CacheData.Entity.RespawnAreaNo = MapManager.Instance.RespawnAreaNo;
                // _isPlayingGame is already false, so this equals the time saved above.
                CacheData.Entity.CurrentTime = GameManager.Instance.CurrentTime;
    
                SceneNavigator.Instance.MoveSceneFade("Game");
            }));
        }
        else
        {
            StartCoroutine(this.DelayMethod(tDelayTime, () => {
                
                // On the last miss the movie ad window is offered once, guarded by SHOW_VIDEO. The
                // window then decides what happens next, and lives are not reset on this path.
                if(!isClear && MovieAdWindow.Instance.CanShow && PlayerPrefs.GetInt("SHOW_VIDEO", 0) == 0)
                {
                    PlayerPrefs.SetInt("SHOW_VIDEO", 1);
                    
                    MovieAdWindow.Instance.Show();
                }
                else
                {
                    //残機を３に戻す
                    PlayerPrefs.SetInt("PLAY_TIMES", 1);
                    
                    //動画広告表示フラグを完了
                    PlayerPrefs.SetInt("SHOW_VIDEO", 0);
                    
                    SceneNavigator.Instance.MoveSceneFade("Result");
                }
            }));
        }
    }

    /// <summary>
    /// 残り残機の表示を消す
    /// </summary>
    private IEnumerator FadeLife(int idx)
    {
        // Blinks three times with shorter fades (0.5, 0.4 and 0.3 seconds), snapping back to full
        // alpha in between. It then leaves the icon showing the off sprite at full alpha.
        // WaitForSeconds uses scaled time, so the blink stalls while timeScale is 0.
        lifeIcon[idx].CrossFadeAlpha(0f, 0.5f, false);

        yield return new WaitForSeconds(0.5f);

        lifeIcon[idx].CrossFadeAlpha(1f, 0f, false);
        lifeIcon[idx].CrossFadeAlpha(0f, 0.4f, false);

        yield return new WaitForSeconds(0.4f);

        lifeIcon[idx].CrossFadeAlpha(1f, 0f, false);
        lifeIcon[idx].CrossFadeAlpha(0f, 0.3f, false);

        yield return new WaitForSeconds(0.3f);

        lifeIcon[idx].CrossFadeAlpha(1f, 0f, false);
        lifeIcon[idx].sprite = lifeOff;
    }

    /// <summary>
    /// ガイド表示中にポーズ
    /// </summary>
    public void PauseGameOnGuide()
    {
        _isPlayingGame = false;
        // Both steps stop the clock: the flag halts Update, and timeScale 0 halts the camera and
        // scaled time.
        Time.timeScale = 0;
    }

    /// <summary>
    /// ガイド表示中の再開
    /// </summary>
    public void ResumeGameOnGuide()
    {
        _isPlayingGame = true;
        HelpGestureController.Instance.Resume();
        Time.timeScale = 1;
    }

    /// <summary>
    /// ガイド表示のコールバック
    /// </summary>
    private void OnShowGuide()
    {
        HelpGestureController.Instance.ShowGesture(true);
    }

    public void OnDisableGuide()
    {
        this._guideButtonAssistant.gameObject.SetActive(false);
    }

    public void OnEnableGuide()
    {
        this._guideButtonAssistant.gameObject.SetActive(true);
    }
}
