/*
 * Singleton somen whose model squashes on impact and springs back. Each collision with a new
 * object plays a sound and subtracts the scaled impulse from the model's scale, while Update eases
 * the scale back toward its initial value. Every axis is clamped between 0.5 and 1.0 times the
 * initial x scale.
 */
using UnityEngine;

public class Somen : SingletonMonoBehaviour<Somen>
{
    GameObject _lastCollisionObject;

    [SerializeField] GameObject _model;
    private Vector3 _initialScale;

    private float _scaleMin = 0.5f;
    private float _scaleMax = 1.0f;

    protected override void Init()
    {
        base.Init();

        _initialScale = _model.transform.localScale;
        _scaleMin *= _initialScale.x;
        _scaleMax *= _initialScale.x;
    }

    private void Update()
    {
        // Adding (initial - current) * dt * 2.5 closes a fixed share of the gap each frame; at 60
        // fps that is about 4%.
        UpdateScale((_initialScale - _model.transform.localScale) * Time.deltaTime * 2.5f);
    }

	private void UpdateScale(Vector3 addScale)
    {
        Vector3 scale = _model.transform.localScale + addScale;
        scale.x = Mathf.Clamp(scale.x, _scaleMin, _scaleMax);
        scale.y = Mathf.Clamp(scale.y, _scaleMin, _scaleMax);
        scale.z = Mathf.Clamp(scale.z, _scaleMin, _scaleMax);

        _model.transform.localScale = scale;
    }

    private void OnCollisionEnter(Collision collision)
    {
        // Repeated hits from the same object are ignored until something else is touched.
        if(_lastCollisionObject == collision.gameObject) return;

        SEManager.Instance.PlaySE("SE_Fall");

        _lastCollisionObject = collision.gameObject;
        // The impulse, multiplied by 40, is subtracted component by component, so a hit mostly
        // along y mainly shrinks y.
        UpdateScale(-collision.impulse * 40.0f);
    }
}
