/*
 * Base for immediate-mode screens designed at a 640 x 1136 reference resolution. OnGUI scales the
 * GUI matrix to the real screen, lets a subclass draw in UpdateGUI, then restores the identity
 * matrix.
 */
using UnityEngine;

public class TestUI : MonoBehaviour
{
    protected static readonly Vector2 SCREEN_SIZE = new Vector2(640, 1136);
    protected GUIStyle _labelStyle;
    protected GUIStyle _buttonStyle;

    protected virtual void Awake()
    {
        _labelStyle = new GUIStyle();

        _labelStyle.fontSize = 40;
        _labelStyle.wordWrap = true;
        var state = new GUIStyleState();
        state.textColor = Color.black;
        _labelStyle.normal = state;
    }

    protected virtual void OnGUI()
    {
        GUIUtility.ScaleAroundPivot(
            new Vector2(
                Screen.width / SCREEN_SIZE.x,
                Screen.height / SCREEN_SIZE.y),
            Vector2.zero);

        // This is rebuilt on each OnGUI call because GUI.skin can only be read inside OnGUI.
        _buttonStyle = new GUIStyle(GUI.skin.button);
        _buttonStyle.fontSize = 30;

        UpdateGUI();

        GUI.matrix = Matrix4x4.identity;
    }

    protected virtual void UpdateGUI() { }
}
