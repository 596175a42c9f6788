using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;

// Starts each test as a new process would: a clean player and the game's statics reset;
// PlayerPrefs' file is kept unless the test clears it.
public static class TestHost
{
    public static void NewStart()
    {
        Player.Quit();
        foreach(var field in typeof(UserData).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
        {
            if(field.FieldType.IsValueType && !field.IsLiteral)
            {
                field.SetValue(null, Activator.CreateInstance(field.FieldType));
            }
        }
        // The mute handlers of the last run's managers go with it.
        typeof(UserData).GetField("OnChangeMuteSetting", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, (Action<bool>)(isMute => { }));
        Debug.Quiet = true;
        AndroidJavaObject.Calls.Clear();
    }

    public static void ClearPrefs()
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
    }

    // Boots the example's build list with empty prefs.
    public static void Boot()
    {
        NewStart();
        ClearPrefs();
        GameScenes.Boot();
    }

    // Boots, moves to Game and taps the help, so play has begun in Stage1's area 0.
    public static void PlayGame()
    {
        Boot();
        SceneNavigator.Instance.MoveSceneFade("Game");
        Player.RunSeconds(1);
        GameObject.Find("GameHelp").GetComponent<GameHelp>().OnPointerDown(new PointerEventData());
    }
}
