/*
 * Closes a help screen. Title help updates ads for the Title scene, while in-game help starts the
 * game, deactivates this button's object and restores time scale 1. Both then show _mainCanvas if
 * it is set and hide _helpCanvas.
 */
using UnityEngine;

public class HelpCloseButtonAssistant : ButtonAssistant
{
    [SerializeField]
    private GameObject _mainCanvas;

    [SerializeField]
    private GameObject _helpCanvas;

    [SerializeField]
    private bool _isTitleHelp = true;

    protected override void OnClick()
    {
        base.OnClick();
        
        if (_isTitleHelp)
        {
            AdManager.Instance.UpdateAdWithScene("Title", false);
        }
        else
        {
            GameManager.Instance.Begin();
            gameObject.SetActive(false);
            Time.timeScale = 1f;
        }
        
        if (_mainCanvas != null)
        {
            _mainCanvas.SetActive(true);
        }
        
        _helpCanvas.SetActive(false);
    }
}
