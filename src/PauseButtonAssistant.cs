/*
 * Interactable only when no fade runs and a game is playing; the base Update is not called.
 */
using UnityEngine;

public class PauseButtonAssistant : ButtonAssistant
{
    protected override void Update()
    {
        _button.interactable = !SceneNavigator.Instance.IsFading && GameManager.Instance.IsPlayingGame;
    }
}
