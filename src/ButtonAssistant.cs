/*
 * Base for UI buttons: Awake applies a shared tint (white, grey 0.6 when pressed, 0.05 s fade) and
 * hooks OnClick, which plays the button sound and then raises onClick. Subclasses override OnClick
 * and call base first.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System;

[RequireComponent(typeof(Button))]
public class ButtonAssistant : MonoBehaviour
{
    /// <summary>
    /// Starts with an empty handler, so onClick() needs no null check even with no subscribers.
    /// </summary>
    public event Action onClick = () => {};
    
    protected Button _button;

    protected virtual void Awake()
    {
        _button = GetComponent<Button>();
        
        ColorBlock colors = _button.colors;
        colors.fadeDuration = 0.05f;
        colors.normalColor = Color.white;
        colors.pressedColor = new Color(0.6f, 0.6f, 0.6f);
        colors.disabledColor = Color.white;
        _button.colors = colors;
        
        _button.onClick.AddListener(OnClick);
    }

    protected virtual void OnClick()
    {
        SEManager.Instance.PlaySE("SE_Button", 0f, 1f, 1f);
        onClick();
    }

    protected virtual void Update()
    {
        // Clicks are blocked for the whole scene fade; PauseButtonAssistant replaces this rule
        // instead of extending it.
        _button.interactable = !SceneNavigator.Instance.IsFading;
    }
}
