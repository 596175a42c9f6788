/*
 * Fills a scrollbar toward CurrentAreaNo / (AreaNum - 1); for example, area 2 of 5 gives 0.5. It
 * grows 0.1 per scaled second and never shrinks.
 */
using UnityEngine;
using UnityEngine.UI;

public class DistanceToGoalBar : MonoBehaviour
{
    [SerializeField]
    private Scrollbar _scrollbar;

    private void Awake()
    {
        _scrollbar.size = 0f;
    }

    private void Update()
    {
        float targetSize = (float)MapManager.Instance.CurrentAreaNo / (MapManager.Instance.AreaNum - 1);
        
        if (_scrollbar.size >= targetSize)
        {
            return;
        }
        
        _scrollbar.size = Mathf.Min(_scrollbar.size + 0.1f * Time.deltaTime, targetSize);
    }
}
