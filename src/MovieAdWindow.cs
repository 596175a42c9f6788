/*
 * Offers a movie ad after play. Show calls UpdateAdWithPause(true) and reveals the canvas, and
 * ClikButton reverses that call and acts on the choice. No writes the same PlayerPrefs values as
 * the title button and goes to Result. Yes sets _isPlayed, which makes CanShow false, and plays
 * the ad.
 */
using UnityEngine;

public class MovieAdWindow : SingletonMonoBehaviour<MovieAdWindow>
{
    private bool _isPlayed;

    public bool CanShow
    {
        get
        {
            return !_isPlayed && AdManager.Instance.IsPreparedMovieAd;
        }
    }

    protected override void Init()
    {
        base.Init();
        GetComponent<Canvas>().enabled = false;
    }

    public void Show()
    {
        AdManager.Instance.UpdateAdWithPause(true);
        GetComponent<Canvas>().enabled = true;
    }

    public void ClikButton(bool isYes)
    {
        AdManager.Instance.UpdateAdWithPause(false);
        
        if (!isYes)
        {
            PlayerPrefs.SetInt("PLAY_TIMES", 1);
            PlayerPrefs.SetInt("SHOW_VIDEO", 0);
        }
        
        _isPlayed = isYes;
        
        if (isYes)
        {
            AdManager.Instance.ShowMovieAd(delegate(bool isSuccess)
            {
                if (isSuccess)
                {
                    // On success, the respawn area and elapsed time go into CacheData before Game
                    // reloads.
                    CacheData.Entity.RespawnAreaNo = MapManager.Instance.RespawnAreaNo;
                    CacheData.Entity.CurrentTime = GameManager.Instance.CurrentTime;
                    SceneNavigator.Instance.MoveSceneFade("Game");
                }
                else
                {
                    // A failed ad clears the flag, so CanShow, and with it the Yes button, can
                    // become available again.
                    _isPlayed = false;
                }
            });
        }
        else
        {
            SceneNavigator.Instance.MoveSceneFade("Result");
        }
    }
}
