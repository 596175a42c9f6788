/*
 * Shows a tutorial image for an enabled power gauge gimmick and has GameManager pause play until a
 * click resumes it. _gestureList and _powerGaugeGimmickList are parallel lists, and idx selects
 * the entry in both. ShowGesture picks idx and shows that image. While the image is visible,
 * Update requests the pause. Resume records the gimmick as seen in PlayerPrefs and hides the
 * image.
 */
using UnityEngine;
using System.Collections.Generic;

public class HelpGestureController : SingletonMonoBehaviour<HelpGestureController> {

  [SerializeField] private List<GameObject> _gestureList;
  [SerializeField] private List<GimmickBase> _powerGaugeGimmickList;

  /// <summary>
  /// Index into both lists; ShowGesture sets it, and Update and Resume read it.
  /// </summary>
  private int idx;
  private bool slow;

  void Start() {
  }

  void Update() {
    if (slow && _gestureList[idx].activeSelf) {
      GameManager.Instance.PauseGameOnGuide();
      // クリックでゲーム再開
      if (Input.GetMouseButtonDown(0) && Time.timeScale == 0) {
        GameManager.Instance.ResumeGameOnGuide();
      }
    }
  }

  public void Resume() {
    // Marking the gimmick seen makes later non-forced ShowGesture calls skip it.
    SetGimmickStatus(_powerGaugeGimmickList[idx].ID);
    _gestureList[idx].SetActive(false);
  }

  /// <summary>
  /// 有効なパワーゲージが存在したらボタンを出現させる
  /// </summary>
  private void LateUpdate() {
    bool visible = false;
    for (int i = 0; i < _powerGaugeGimmickList.Count; i++) {
      if (_powerGaugeGimmickList[i].IsEnabled) {
        visible = true;
        break;
      }
    }
    if (visible) {
      GameManager.Instance.OnEnableGuide();
    } else {
      GameManager.Instance.OnDisableGuide();
    }
  }

  /// <summary>
  /// チュートリアル画像を表示する
  /// </summary>
  /// <param name="isForce">以前に踏んだギミックでも強制的に画像表示するかどうか</param>
  public void ShowGesture(bool isForce = false) {
    // vow突破時に無理やり表示する場合
    if (isForce) {
      bool visible = false;
      // The loop does not break, so the last enabled gimmick wins; with gimmicks 0 and 2 enabled,
      // idx becomes 2 and both are marked seen.
      for (int i = 0; i < _powerGaugeGimmickList.Count; i++) {
        if (_powerGaugeGimmickList[i].IsEnabled) {
          SetGimmickStatus(_powerGaugeGimmickList[i].ID);
          visible = true;
          slow = true;
          idx = i;
        }
      }
      // If no gimmick is enabled, idx keeps its previous value and that image is hidden.
      _gestureList[idx].SetActive(visible);
    // 踏んだ際に表示する場合
    } else {
      bool visible = false;
      for (int i = 0; i < _powerGaugeGimmickList.Count; i++) {
        // Status 0 means no seen flag is stored yet, because a missing key reads as 0.
        if (_powerGaugeGimmickList[i].IsEnabled && GetGimmickStatus(_powerGaugeGimmickList[i].ID) == 0) {
          visible = true;
          slow = true;
          idx = i;
        }
      }
      if (!visible) {
        // Nothing new to show, so play restarts, undoing the IsPlayingGame = false that
        // GestureTrigger set before its delay.
        GameManager.Instance.IsPlayingGame = true;
      }
      _gestureList[idx].SetActive(visible);
    }
  }

  public void DisableAllGesture() {
    foreach (var gesture in _gestureList) {
      if (gesture.activeSelf) {
        gesture.SetActive(false);
      }
    }
  }

  private int GetGimmickStatus(int id) {
    // Per-gimmick PlayerPrefs key, where 1 means seen.
    return PlayerPrefs.GetInt("GimmickStatus_" + id, 0);
  }

  public void SetGimmickStatus(int id) {
    PlayerPrefs.SetInt("GimmickStatus_" + id, 1);
  }

}
