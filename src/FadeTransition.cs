/*
 * Draws a full-screen black overlay whose alpha a small state machine drives. FadeOut starts at
 * alpha 0 and raises it, and at 1 FadeOutEnd reports to the SceneNavigator on the same GameObject.
 * FadeIn then lowers alpha to 0, and FadeInEnd clears _isFading. Update moves alpha only while
 * _isFading is set, so FadeIn has an effect only after a FadeOut.
 */
using System.Collections;
using UnityEngine;

public class FadeTransition : MonoBehaviour
{
    private enum Status
    {
        WaitFadeOut,
        FadeOut,
        WaitFadeIn,
        FadeIn
    }

    public const float FADE_TIME = 0.2f;

    private Status _status;

    private Texture2D _blackTexture;

    private float _fadeAlpha;

    private bool _isFading;

    public void FadeIn()
    {
        _status = Status.FadeIn;
    }

    private void FadeInEnd()
    {
        _isFading = false;
        _status = Status.WaitFadeOut;
    }

    public void FadeOut()
    {
        _isFading = true;
        _fadeAlpha = 0f;
        _status = Status.FadeOut;
    }

    private void FadeOutEnd()
    {
        _status = Status.WaitFadeIn;
        GetComponent<SceneNavigator>().FadeOutEnd();
    }

    private void Update()
    {
        if (_isFading)
        {
            if (_status == Status.FadeOut && _fadeAlpha != 1f)
            {
                // Uses unscaled time, so the 0.2 s fade still runs when Time.timeScale is 0. At 60
                // fps each frame adds about 0.083, which takes about 12 frames.
                _fadeAlpha += Time.unscaledDeltaTime / FADE_TIME;
                if (_fadeAlpha >= 1f)
                {
                    FadeOutEnd();
                }
            }
            else if (_status == Status.FadeIn && _fadeAlpha != 0f)
            {
                _fadeAlpha -= Time.unscaledDeltaTime / FADE_TIME;
                if (_fadeAlpha <= 0f)
                {
                    FadeInEnd();
                }
            }
        }
    }

    private IEnumerator CreateBlackTexture()
    {
        _blackTexture = new Texture2D(32, 32, TextureFormat.RGB24, false);
        // StartCoroutine runs up to this yield at once, so _blackTexture exists before OnGUI draws
        // it; its pixels are read at the end of the frame.
        yield return new WaitForEndOfFrame();
        _blackTexture.ReadPixels(new Rect(0f, 0f, 32f, 32f), 0, 0, false);
        _blackTexture.SetPixel(0, 0, Color.white);
        _blackTexture.Apply();
    }

    private void OnGUI()
    {
        if (_isFading)
        {
            if (_blackTexture == null)
            {
                StartCoroutine("CreateBlackTexture");
            }
            
            // A black GUI.color multiplies the texture to black, so only _fadeAlpha changes what
            // is shown.
            GUI.color = new Color(0f, 0f, 0f, _fadeAlpha);
            GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), _blackTexture);
        }
    }
}
