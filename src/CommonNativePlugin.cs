/*
 * Holds the Java object used by all native calls, created by the base Init with the class name
 * below. Its methods still go through CommonNativeManager.Instance, which returns this same
 * object, so they need that singleton to be set.
 */
using UnityEngine;

public class CommonNativePlugin : NativePlugin
{
    const string ANDROID_CLASS_NAME = "CommonPlugin";

    public AndroidJavaObject AndroidPlugin { get { return _androidPlugin; } }

    public void Init()
    {
        this.Init(null, ANDROID_CLASS_NAME);
    }

    public void ShowAppStoreInApp( int id )
    {
        Debug.Log("ShowAppStoreInApp");
    }

    public void ReportToFlurry( string key )
    {
        Debug.Log("ReportToFlurry : " + key);
        
        CommonNativeManager.Instance.CommonAndroidPlugin.Call("reportToFlurry", key );
    }
    
    public void ShowReviewPopUp()
    {
        Debug.Log("ShowReviewPopUp");
        
        CommonNativeManager.Instance.CommonAndroidPlugin.Call("showReviewPopup" );
    }
}
