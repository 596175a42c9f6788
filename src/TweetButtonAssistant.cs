/*
 * After the base click sound, asks ShareManager to tweet for the configured _location.
 */
using UnityEngine;

public class TweetButtonAssistant : ButtonAssistant
{
    [SerializeField]
    private ShareLocation _location;

    protected override void OnClick()
    {
        base.OnClick();
        ShareManager.Instance.Tweet(_location);
    }
}
