/*
 * Places this object's children evenly on a circle of _radius in the world XY plane around its
 * position, ordered by name. It reruns whenever inspector values change.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CircleDeployer : MonoBehaviour
{
    [SerializeField] private float _radius;

    void OnValidate()
    {
        Deploy();
    }

    [ContextMenu("Deploy")]
    public void Deploy()
    {
        var beDeployeds = new List<GameObject>();
        foreach (Transform child in transform)
        {
            beDeployeds.Add(child.gameObject);
        }

        beDeployeds.Sort(
            (a, b) =>
            {
                return
                    String.Compare(a.name, b.name);
            });

        var angle = 360f / transform.childCount;

        for (var i = 0; i < beDeployeds.Count; ++i)
        {
            var pos = transform.position;
            // Angles start at 90 degrees and step clockwise. With four children and radius 1, the
            // offsets are (0,1), (1,0), (0,-1), (-1,0).
            var degreeOffset = (90 - angle * i) * Mathf.Deg2Rad;
            pos.x += _radius * Mathf.Cos(degreeOffset);
            pos.y += _radius * Mathf.Sin(degreeOffset);
            beDeployeds[i].transform.position = pos;
        }
    }
}
