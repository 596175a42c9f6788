/*
 * Describes one map area: a spawn point and a box placed relative to this object's position, plus
 * camera settings exposed read-only. IsContainsSomen tests whether the Somen singleton lies inside
 * that axis-aligned box. OnValidate renames the object after its area number and asks MapManager
 * to revalidate whenever inspector values change.
 */
using UnityEngine;

public class AreaChecker : MonoBehaviour
{
    [SerializeField] private int _areaNo;
    [SerializeField] private Vector3 _spawanPoint;
    [SerializeField] private Vector3 _areaCenter;
    [SerializeField] private Vector3 _areaSize;
    [SerializeField] private Vector3 _cameraRotation;
    [SerializeField] private Vector3 _cameraTrackDistance;
    [SerializeField, EnumFlags]
    private CoordinateAxes  _trackCoordinate = CoordinateAxes.X | CoordinateAxes.Y | CoordinateAxes.Z;
    [SerializeField] private float _cameraLerpRate = 0.05f;

    public int AreaNo
    {
        get { return _areaNo; }
    }

    public Vector3 SpawanPoint
    {
        // The spawn point is stored as an offset, so moving the area object moves its spawn point
        // with it.
        get { return transform.position + _spawanPoint; }
    }

    public Vector3 CameraRotation
    {
        get { return _cameraRotation; }
    }

    public Vector3 CameraTrackDistance
    {
        get { return _cameraTrackDistance; }
    }

    public CoordinateAxes TrackCoordinate
    {
        get { return _trackCoordinate; }
    }

    public float CameraLerpRate
    {
        get { return _cameraLerpRate; }
    }

    void OnValidate()
    {
        // Without a MapManager instance, editing an area leaves its name unchanged.
        if (!MapManager.ExistInstantce())
        {
            return;
        }
        gameObject.name = "Area_" + _areaNo;
        MapManager.Instance.OnValidate();
    }

    public bool IsContainsSomen()
    {
        var somenPos = Somen.Instance.transform.position;
        var targetPos = transform.position + _areaCenter;

        return
            IsContains(targetPos.x, _areaSize.x, somenPos.x)
            && IsContains(targetPos.y, _areaSize.y, somenPos.y)
            && IsContains(targetPos.z, _areaSize.z, somenPos.z);
    }

    /// <summary>
    /// Bounds are inclusive and centered on basePos. For example, a center x of 10 and a size of 4
    /// accept x from 8 to 12.
    /// </summary>
    bool IsContains(float basePos, float areaSize, float targetPos)
    {
        if (targetPos < basePos - areaSize * 0.5f)
        {
            return false;
        }
        if (targetPos > basePos + areaSize * 0.5f)
        {
            return false;
        }
        return true;
    }
}
