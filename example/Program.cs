using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// The start: plays the host's part. It boots the stand-in player with the game's build list and
// plays one run as a user would, through taps, clicks and the contacts that physics would send.
public static class Program
{
    public static void Main()
    {
        GameScenes.Boot();
        PlayOneRun();
        Player.Quit();
    }

    public static void Click(string buttonName)
    {
        Console.WriteLine("[tap] " + buttonName);
        GameObject.Find(buttonName).GetComponent<Button>().OnPointerClick(new PointerEventData());
    }

    // Presses and releases the screen, one frame each.
    public static void Tap()
    {
        Input.SetPointer(new Vector2(320f, 568f), true);
        Player.RunFrames(2);
        Input.SetPointer(new Vector2(320f, 568f), false);
        Player.RunFrames(2);
    }

    // Plays from the title to the result and back; returns the best time the result showed.
    public static string PlayOneRun()
    {
        Player.RunSeconds(0.5f);
        Click("HelpButton");
        Player.RunFrames(1);
        Click("HelpCloseButton");
        Player.RunFrames(1);
        Click("StartButton");
        Player.RunSeconds(1f);

        // The help waits for a tap before play begins.
        Console.WriteLine("[tap] GameHelp");
        GameObject.Find("GameHelp").GetComponent<GameHelp>().OnPointerDown(new PointerEventData());
        Player.RunSeconds(0.5f);

        // The noodle is put in the shot with the contact physics would send; a press fires it.
        var somen = Somen.Instance;
        var shot = GameObject.FindObjectOfType<PowerGaugeShot>();
        somen.transform.position = shot.transform.position;
        shot.SendMessage("OnTriggerEnter", somen.GetComponent<Collider>());
        Player.RunSeconds(0.3f);
        Tap();
        Console.WriteLine("[physics] noodle fired at " + somen.GetComponent<Rigidbody>().velocity);

        // Then it is put in the goal basket, with the contact physics would send.
        var basket = GameObject.FindObjectOfType<BasketGoal>();
        somen.transform.position = basket.transform.position;
        Player.RunSeconds(0.5f);
        basket.SendMessage("OnTriggerEnter", somen.GetComponent<Collider>());
        Console.WriteLine("[game] clear, time " + GameObject.Find("GameTimeText").GetComponent<Text>().text);
        Player.RunSeconds(4f);

        var bestLabel = GameObject.Find("BestLabel");
        var best = bestLabel != null ? bestLabel.GetComponent<Text>().text : "(none)";
        Console.WriteLine("[result] best " + best);
        Click("TweetButton");
        Player.RunFrames(1);
        Click("BackTitleButton");
        Player.RunSeconds(1f);
        return best;
    }
}
