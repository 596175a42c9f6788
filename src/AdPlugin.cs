/*
 * Thin bridge from AdManager to native ad calls. Each method logs its arguments and invokes the
 * named Java method on the shared object exposed by CommonNativeManager, so that manager must
 * exist before any call. The base Init receives no class name here.
 */
using UnityEngine;

public class AdPlugin : NativePlugin
{
    public void Init()
    {
        this.Init(null, string.Empty);
    }

    public void UpdateAdByScene( int scene )
    {
        Debug.Log("UpdateAdByScene : " + scene);
        
        CommonNativeManager.Instance.CommonAndroidPlugin.Call("updateAd", scene );
    }

    public void ShowSplashAd( int scene, int playCount )
    {
        Debug.Log("ShowSplashAd : " + scene + ", " + playCount);
        
        CommonNativeManager.Instance.CommonAndroidPlugin.Call("showSplashAd", scene, playCount);
    }
    
    public void ShowMovieAd()
    {
        Debug.Log("ShowMovieAd");
        
        CommonNativeManager.Instance.CommonAndroidPlugin.Call("showMovieAd");
    }
    
    public void AddAdToLeaderBoard()
    {
        Debug.Log("AddAdToLeaderBoard");
        
        CommonNativeManager.Instance.CommonAndroidPlugin.Call("showOptionalAdRank");
    }
    
    public void ShowWallAd()
    {
        Debug.Log("ShowWallAd");
        
        CommonNativeManager.Instance.CommonAndroidPlugin.Call("showWallAd");
    }
}
