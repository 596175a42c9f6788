/*
 * Base for touch-driven gimmicks. Start caches the Rigidbody, turns off built-in gravity, records
 * the parent area number, and subscribes to press, drag and pinch events. Those events reach the
 * virtual handlers only while the gimmick is enabled. Update enables the gimmick when the map's
 * current area matches its own and sends its ID to the help controller when that area is left.
 * FixedUpdate applies _localGravity as an acceleration.
 */
using UnityEngine;

/// <summary>ギミックのベースクラス</summary>
public abstract class GimmickBase : MonoBehaviour
{
    /// <summary>ギミックのID（インスペクタから付与する）→ヘルプ画面での表示に利用する</summary>
    [SerializeField] public int ID;
    /// <summary>ギミック個別の重力</summary>
    [SerializeField, HideInInspector] protected Vector3 _localGravity;
    /// <summary>ギミック個別の重力を有効にするか否か</summary>
    [SerializeField] private bool _isGravityEnabled = true;

    /// <summary>親エリアの「エリアNo」</summary>
    private int _targetAreaNo;

    /// <summary>
    /// _previousEnabled holds the last frame's value so that Update can detect the change from
    /// enabled to disabled.
    /// </summary>
    protected bool _isEnabled;
    protected bool _previousEnabled;
    public bool IsEnabled { get { return _isEnabled; } }

    protected Rigidbody _rigidbody;

    protected virtual void Start()
    {
        _rigidbody = GetComponent<Rigidbody>();
        // With built-in gravity off, only _localGravity applied in FixedUpdate pulls this body.
        if(_rigidbody != null) _rigidbody.useGravity = false;

        //親エリアのエリアNoをメモ
        _targetAreaNo = transform.GetComponentInParent<AreaChecker>().AreaNo;

        //コールバック
        TouchEventHandler.Instance.onPress += ((bool isDown) => { if(_isEnabled) OnPress(isDown); });
        // The subscriptions are made once, and each lambda checks _isEnabled when the event fires,
        // so the handlers act only while this gimmick's area is current.
        TouchEventHandler.Instance.onDrag += ((Vector2 delta) => { if(_isEnabled) OnDrag(delta); });
        TouchEventHandler.Instance.onPinch += ((float delta) => { if(_isEnabled) OnPinch(delta); });
    }

    protected virtual void OnPress(bool isDown) { }
    protected virtual void OnDrag(Vector2 delta) { }
    protected virtual void OnPinch(float delta) { }

    /// <summary>状態を判定・更新する</summary>
    protected virtual void Update()
    {
        // Derived Update methods call this first, so _isEnabled is up to date for the rest of
        // their frame.
        _previousEnabled = _isEnabled;

        //親エリアのエリアNoとマップマネージャのエリアNoが合致する時に、ギミックが有効になる
        _isEnabled = MapManager.Instance.CurrentAreaNo == _targetAreaNo;

        //エリアが進んだタイミング（画面が切り替わったタイミング）で当該ギミックのヘルプを表示
        if(_previousEnabled && !_isEnabled)
        {
            HelpGestureController.Instance.SetGimmickStatus(ID);
        }
    }

    /// <summary>物理演算は更新のタイミングで、重力を更新する</summary>
    protected virtual void FixedUpdate()
    {
        setLocalGravity();
    }

    /// <summary>ギミック個別の重力を設定する</summary>
    protected virtual void setLocalGravity()
    {
        if(_isGravityEnabled && _rigidbody != null)
        {
            _rigidbody.AddForce(_localGravity, ForceMode.Acceleration);   // Rigidbodyの重さに依存しない力の与え方
        }
    }

}
