/*
 * Tweet logs the message length and text, then passes the text to the Android plugin's
 * launchTwitterWithMessage call.
 */
using UnityEngine;

public class SharePlugin : NativePlugin
{
    public void Init()
    {
        Init(null, string.Empty);
    }
    public void Tweet(string text)
    {
        Debug.Log("Tweet 文字数 : " + text.Length + "\n" + text);
        CommonNativeManager.Instance.CommonAndroidPlugin.Call("launchTwitterWithMessage", text);
    }
}
