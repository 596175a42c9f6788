/*
 * Forwards leaderboard and score calls to Java through CommonNativeManager's shared object. The
 * float overload floors the score before sending, so 28530.0 is sent as 28530 and 12.9 as 12.
 */
using UnityEngine;

public class RankingPlugin : NativePlugin
{
    public void Init()
    {
        this.Init(null, string.Empty);
    }
    
    public void ShowLeaderBoard()
    {
        Debug.Log("ShowLeaderBoard");
        CommonNativeManager.Instance.CommonAndroidPlugin.Call("showLeaderBoard", 0);
    }

    public void ReportScore(int rankingNo, int currentScore)
    {
        Debug.Log(rankingNo.ToString() + ", スコア:" + currentScore.ToString());
        
        CommonNativeManager.Instance.CommonAndroidPlugin.Call("reportScore", rankingNo, currentScore);
    }
    
    public void ReportScore(int rankingNo, float currentScore)
    {
        Debug.Log(rankingNo.ToString() + ", スコア:" + currentScore.ToString());
        
        CommonNativeManager.Instance.CommonAndroidPlugin.Call("reportScore", rankingNo, Mathf.FloorToInt(currentScore) );
    }
}
