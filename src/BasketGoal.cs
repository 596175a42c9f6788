/*
 * Goal that, until something on the Scene layer enters its trigger, calls the overridable Move
 * every frame; the first such entry places and shows the splash effect and ends the game as a win.
 */
using UnityEngine;

public class BasketGoal : MonoBehaviour
{
    [SerializeField] private bool _wasGoal;
    [SerializeField] private GameObject _soupEffect;

    private void Update()
    {
        // A zero deltaTime means time is paused, so movement is skipped. After a goal, _wasGoal
        // freezes the goal for good.
        if(Time.deltaTime == 0 || _wasGoal) return;

        Move();
    }

    protected virtual void Move()
    {

    }

    private void OnTriggerEnter(Collider other)
    {
        if(_wasGoal) return;
        // Only objects on the Scene layer count as reaching the goal.
        if(other.gameObject.layer != (int)LayerType.Scene) return;

        _wasGoal = true;

        _soupEffect.transform.position = other.transform.position;
        _soupEffect.SetActive(true);

        GameManager.Instance.End(true);
    }
}
