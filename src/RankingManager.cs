using System;
using UnityEngine;

public class RankingManager : SingletonMonoBehaviour<RankingManager>
{
    private RankingPlugin _rankingPlugin;
    
    public event Action OnShowLeaderBoard = () => {  };
    
    protected override void Init()
    {
        base.Init();
        
        _rankingPlugin = this.gameObject.AddComponent<RankingPlugin>();
        _rankingPlugin.Init();
    }

    public void ShowLeaderBoard()
    {
#if UNITY_EDITOR
#else
        _rankingPlugin.ShowLeaderBoard();
        OnShowLeaderBoard();
#endif
    }

    public void ReportScore(int rankingNo, int score)
    {
        _rankingPlugin.ReportScore(rankingNo, score);
    }

    public void ReportScore(int rankingNo, float score)
    {
        //下二桁を切り捨てる
        score *= 10;
        score -= (score % 10);
        
        _rankingPlugin.ReportScore(rankingNo, score);
    }
    
    public void ReportScore(int score)
    {
        ReportScore(1, score);
    }
    
    public void ReportScore(float score)
    {
        ReportScore(1, score * 100);
    }

    public void ReportScore(decimal score)
    {
        ReportScore(1, (float)(score * 100));
    }
}
