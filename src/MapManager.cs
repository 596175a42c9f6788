/*
 * Tracks which area the somen is in and where it should respawn. Areas are the AreaChecker
 * children, gathered in Init or OnValidate. Each frame picks the highest-numbered active area that
 * contains the somen, or -1 if none does. An area becomes the respawn area after the somen has
 * stayed in it for 1.5 seconds, and SetAreaNo lets GameManager restore one after a reload.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapManager : SingletonMonoBehaviour<MapManager>
{
    [SerializeField] private int _currentAreaNo;
    private int _respawnAreaNo;
    private const float SWITCH_RESPORN_AREA_TIME = 1.5f;

    [SerializeField] private List<AreaChecker> _checkPointList = new List<AreaChecker>();

    private float _switchRespornAreaLimit = SWITCH_RESPORN_AREA_TIME;

    /// <summary>
    /// Indexes the list by area number, so each list position must equal that area's AreaNo; a
    /// value of -1 gives null.
    /// </summary>
    public AreaChecker CurrentAreaChecker { get { return (_currentAreaNo < 0) ? null : _checkPointList[_currentAreaNo]; } }
    
    public int AreaNum { get { return _checkPointList.Count; } }

    public Vector3 SpawnSomenPostion { get { return _checkPointList[_currentAreaNo].SpawanPoint; } }

    //エリアによる制御を行う移動スクリプト用
    public int CurrentAreaNo { get { return _currentAreaNo; } }
    public int RespawnAreaNo { get { return _respawnAreaNo; } }
    [SerializeField] private bool _shouldShowAreaGizmo = true;
    public bool ShouldShowAreaGizmo { get { return _shouldShowAreaGizmo; } }

    [SerializeField] private bool _isEnabledOnValidate = true;
    
    protected override void Init()
    {
        base.Init();
        if(_checkPointList.Count == 0)
        {
            GetCheckPoints();
        }
    }

    public void OnValidate()
    {
        if(!_isEnabledOnValidate || !this.gameObject.activeInHierarchy)
        {
            return;
        }
        GetCheckPoints();

        _currentAreaNo = Mathf.Clamp(_currentAreaNo, 0, _checkPointList.Count - 1);

        CameraController.Instance.InitPostion(this.CurrentAreaChecker);
    }

    [ContextMenu("GetCheckPoints")]
    private void GetCheckPoints()
    {
        // Inactive children are included, and each sibling index is then set to its AreaNo.
        // Duplicate numbers are logged but still kept.
        _checkPointList = new List<AreaChecker>(transform.GetComponentsInChildren<AreaChecker>(true));
        
        var tAreaNoList = new List<int>();
        
        foreach(var areaChecker in _checkPointList)
        {
            if(tAreaNoList.Contains( areaChecker.AreaNo ))
            {
                Debug.LogError("AreaNoの"+ areaChecker.AreaNo +"が重複しています");
            }
            tAreaNoList.Add(areaChecker.AreaNo);

            areaChecker.transform.SetSiblingIndex(areaChecker.AreaNo);
        }
    }

    private void Update()
    {
        int tBeforeAreaNo = _currentAreaNo;
        
        _currentAreaNo = -1;
        
        foreach(var areaChecker in _checkPointList)
        {
            if(!areaChecker.gameObject.activeSelf)
            {
                continue;
            }
            if(!areaChecker.IsContainsSomen())
            {
                continue;
            }
            
            // Overlaps resolve to the higher number: being in areas 2 and 3 at once gives 3.
            _currentAreaNo = Mathf.Max(_currentAreaNo, areaChecker.AreaNo);
        }
        //エリアが切り替わった時、またはリスポーンエリアを更新しない時は待ち時間をリセット
        if(tBeforeAreaNo != _currentAreaNo || 
        _currentAreaNo == _respawnAreaNo || _currentAreaNo == -1)
        {
            _switchRespornAreaLimit = SWITCH_RESPORN_AREA_TIME;
            
            return;
        }
        
        // The timer counts down only while the somen stays in one area that is new and not already
        // the respawn area. For example, entering area 4 restarts the timer, and 1.5 seconds later
        // area 4 becomes the respawn area.
        _switchRespornAreaLimit -= Time.deltaTime;
        
        if(0 < _switchRespornAreaLimit)
        {
            return;
        }
        
        _respawnAreaNo = _currentAreaNo;
    }

    public void SetAreaNo(int areaNo)
    {
        // Capped at two below the count: with 6 areas, a saved 5 becomes 4.
        areaNo = Mathf.Min(areaNo, _checkPointList.Count - 2);
        
        _currentAreaNo = areaNo;
        _respawnAreaNo = areaNo;
    }
}
