/*
 * Moves and turns the camera toward a target built from the current area's settings. The target is
 * the area's spawn point, with the somen's coordinates swapped in on each axis the area tracks,
 * plus the area's offset. TrackSomen runs in LateUpdate while time is running, and InitPostion
 * uses the same blend with a rate that snaps the camera into place at once.
 */
using UnityEngine;

/// <summary>
/// カメラそうめんを追いかける
/// </summary>
public class CameraController : SingletonMonoBehaviour<CameraController>
{
    /// <summary>
    /// 初期化.
    /// </summary>
    protected override void Init()
    {
        base.Init();
    }

    /// <summary>
    /// 初期位置
    /// </summary>
    public void InitPostion(AreaChecker areaChecker)
    {
        // Vector3.Lerp and Quaternion.Lerp clamp t to 0..1, so a rate of 100 moves the camera
        // straight to the target.
        LerpTransform(areaChecker.SpawanPoint, areaChecker.SpawanPoint, areaChecker, 100f);
    }

    /// <summary>
    /// カメラ位置と角度をLerpで補間する
    /// </summary>
    private void LerpTransform(Vector3 somenPosition, Vector3 basePosition, AreaChecker areaChecker, float lerpRate)
    {
        // Each flagged axis takes the somen's value, and the other axes keep the base value. With
        // only X flagged, base (0,5,0) and somen (3,2,7) give (3,5,0) before the offset is added.
        if(areaChecker.TrackCoordinate.HasFlag(CoordinateAxes.X))
        {
            basePosition.x = somenPosition.x;
        }

        if(areaChecker.TrackCoordinate.HasFlag(CoordinateAxes.Y))
        {
            basePosition.y = somenPosition.y;
        }

        if(areaChecker.TrackCoordinate.HasFlag(CoordinateAxes.Z))
        {
            basePosition.z = somenPosition.z;
        }
        
        //位置
        this.transform.position = Vector3.Lerp(this.transform.position
                                                , basePosition + areaChecker.CameraTrackDistance
                                                , lerpRate);
        
        //角度
        this.transform.rotation = Quaternion.Lerp(this.transform.rotation
                                                    , Quaternion.Euler(areaChecker.CameraRotation)
                                                    , lerpRate);
                 
    }

    /// <summary>
    /// そうめんを追いかける
    /// </summary>
    public void TrackSomen()
    {
        if(!MapManager.ExistInstantce())
        {
            return;
        }
        
        var tAreaChecker = MapManager.Instance.CurrentAreaChecker;
        
        if(tAreaChecker == null)
        {
            return;
        }
        
        var tBasePosition = tAreaChecker.SpawanPoint;
        var tSomenPosition = Somen.Instance.transform.position;
        // The rate is applied once per frame without deltaTime, so how fast the camera catches up
        // depends on the frame rate.
        var tLerpRate     = tAreaChecker.CameraLerpRate;
        
        LerpTransform(tSomenPosition, tBasePosition, tAreaChecker, tLerpRate);
    }

    private void LateUpdate()
    {
        // With timeScale at 0, as during the guide pause, the camera stops following.
        if (0 < Time.timeScale)
        {
            TrackSomen();
        }
    }
}
