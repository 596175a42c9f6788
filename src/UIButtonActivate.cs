using UnityEngine;

/// <summary>
/// Easy way to activate the specified object(s) when the button is clicked.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Button Activate")]
public class UIButtonActivate : MonoBehaviour
{
	public GameObject target;
	/// <summary>
	/// On click the target's active state is set to this; false hides it.
	/// </summary>
	public bool state = true;

	void OnClick()
	{
		if (target != null) NGUITools.SetActive(target, state);
	}
}
