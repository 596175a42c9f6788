/*
 * Builds a share text and passes it to SharePlugin. The format is taken from the settings for the
 * given location. For Result, it is replaced by the Clear or Miss format, filled with the stage
 * name and, on a clear, the time. The tag and store link are then added on their own lines.
 */
using UnityEngine;

/// <summary>
/// Shareのマネージャークラス。
/// </summary>
public class ShareManager : SingletonMonoBehaviour<ShareManager>
{
    private SharePlugin _sharePlugin;

    /// <summary>
    /// 初期化
    /// </summary>
    protected override void Init()
    {
        base.Init();
        _sharePlugin = this.gameObject.AddComponent<SharePlugin>();
        _sharePlugin.Init();
    }
    
    /// <summary>
    /// ツイート
    /// </summary>
    public void Tweet(ShareLocation location)
    {
        var format = UnityProjectSetting.Entity.ShareFormatDict[location];
        
        if(location == ShareLocation.Result)
        {
            if(CacheData.Entity.IsClear)
            {
                var clearFormat = UnityProjectSetting.Entity.ShareFormatDict[ShareLocation.Clear];
                // Uses the stored best time for the stage, which may differ from the time of this
                // run.
                var clearTime = UserData.GetHighScore(CacheData.Entity.StageNo);
                
                var stageNo = CacheData.Entity.StageNo;

                // A stage with no name entry falls back to its number, so stage 3 shows as "3".
                format = string.Format(clearFormat, UnityProjectSetting.Entity.StageNameFormatDict.GetValueOrDefault(stageNo, stageNo.ToString()), StringUtility.TimeToText( clearTime ));
            }
            else
            {
                var missFormat = UnityProjectSetting.Entity.ShareFormatDict[ShareLocation.Miss];

                var stageNo = CacheData.Entity.StageNo;
                format = string.Format(missFormat, UnityProjectSetting.Entity.StageNameFormatDict.GetValueOrDefault(stageNo, stageNo.ToString()));
            }
        }

        format += "\n" + UnityProjectSetting.Entity.Tag;
        format += "\n" + UnityProjectSetting.Entity.StoreURL;
        
        Debug.Log(format);
        
        _sharePlugin.Tweet(format);
    }
}
