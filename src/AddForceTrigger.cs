/*
 * Pushes a constant force into the Rigidbody of any Scene-layer collider that stays inside this
 * trigger. Separately, it cycles a list of floor objects on a timer so that only the floor at the
 * current index is active.
 */
using System.Collections.Generic;
using UnityEngine;

public class AddForceTrigger : MonoBehaviour
{
    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.layer != (int)LayerType.Scene)
        {
            return;
        }

        other.gameObject.GetComponentInFamily<Rigidbody>().AddForce(_force);
    }

    void Update()
    {
        _floorChangeLimit += Time.deltaTime;
        if (_floorChangeLimit < _floorChangeTime)
        {
            return;
        }
        _floorChangeLimit = 0;
        // This advances with wrap-around. With three floors the active index goes 1, 2, 0, 1,
        // because the first switch already moves past floor 0.
        _floorNo++;
        if (_floorNo == _floorList.Count)
        {
            _floorNo = 0;
        }
        for (var i = 0; i < _floorList.Count; ++i)
        {
            _floorList[i].SetActive(_floorNo == i);
        }
    }

    [SerializeField] private Vector3 _force;
    private int _floorNo;
    [SerializeField] private float _floorChangeTime;
    private float _floorChangeLimit;
    [SerializeField] private List<GameObject> _floorList = new List<GameObject>();
}
