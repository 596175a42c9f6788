/*
 * Invisible UI Graphic that clears its mesh so nothing is drawn, while its rect still serves as a
 * raycast target.
 */
using UnityEngine.UI;

public class ButtonCollider : Graphic
{
    protected override void OnPopulateMesh(VertexHelper vh)
    {
        base.OnPopulateMesh(vh);
        vh.Clear();
    }
}
