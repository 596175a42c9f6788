using UnityEngine;

public class PauseButtonAssistant : ButtonAssistant
{
    protected override void Update()
    {
        // Replaces the base check rather than extending it: the button needs no fade and a running
        // game.
        _button.interactable = !SingletonMonoBehaviour<SceneNavigator>.Instance.IsFading && SingletonMonoBehaviour<GameManager>.Instance.IsPlayingGame;
    }
}
