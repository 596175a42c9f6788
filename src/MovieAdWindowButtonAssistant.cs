using UnityEngine;

public class MovieAdWindowButtonAssistant : ButtonAssistant
{
    [SerializeField]
    private bool _isYes;

    protected override void OnClick()
    {
        base.OnClick();
        MovieAdWindow.Instance.ClikButton(_isYes);
    }

    protected override void Update()
    {
        base.Update();
        // Base Update applies the fade check first. This also disables the Yes button once the ad
        // was accepted or while it is not ready; No stays open.
        _button.interactable = _button.interactable && (!_isYes || MovieAdWindow.Instance.CanShow);
    }
}
