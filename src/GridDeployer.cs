/*
 * Lays out this object's children in local space, using their existing order. They go along one
 * axis, or in a grid across two axes when _limit is positive. OnValidate keeps the two axes
 * distinct, clamps the limit, then reruns Deploy. The public setters only store values, so Deploy
 * has to run again before the layout reflects them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GridDeployer : MonoBehaviour
{
    public enum PivotType
    {
        Center,
        First,
    }

    private enum Dimension
    {
        x,
        y,
        z,
    }

    [SerializeField] private Dimension _previousDimension;
    [SerializeField] private Dimension _nextDimension = Dimension.y;
    [SerializeField] private float _previousSpace = 1;
    [SerializeField] private float _nextSpace = 1;
    [SerializeField] private PivotType _previousPivot;
    [SerializeField] private PivotType _nextPivot;
    [Header("0 == Unlimit")]
    [SerializeField] private int _limit;

    public PivotType PreviousPivot { set { _previousPivot = value; } }
    public PivotType NextPivot { set { _nextPivot = value; } }

    public Vector2 Space
    {
        get { return new Vector2(_previousSpace, _nextSpace); }
        set
        {
            _previousSpace = value.x;
            _nextSpace = value.y;
        }
    }

    public int Limit { set { _limit = value; } }

    void OnValidate()
    {
        // When both axes match, the second axis becomes the first enum value that differs from the
        // first axis: y when the first is x, and x when it is y or z.
        foreach (Dimension dimension in Enum.GetValues(typeof(Dimension)))
        {
            if (_previousDimension == _nextDimension)
            {
                _nextDimension = dimension;
                continue;
            }
            break;
        }
        _limit = Mathf.Max(0, _limit);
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

        // This centers the row on the origin. With 5 children and spacing 1 the offset is -2,
        // giving positions -2, -1, 0, 1, 2.
        var previousSpaceOffset = -_previousSpace * (beDeployeds.Count - 1) / 2;
        var nextSpaceoffset = 0f;
        if (_limit != 0)
        {
            previousSpaceOffset = -_previousSpace * (Mathf.Min(_limit, beDeployeds.Count) - 1) / 2;
            // This is the row count along the second axis. For example, 7 children with a limit of
            // 3 give 3 rows, each row is centered over 3 slots, and the rows start at -1 times
            // _nextSpace.
            var widthNum = Mathf.CeilToInt((float)beDeployeds.Count / _limit);
            nextSpaceoffset = -_nextSpace * (widthNum - 1) / 2;
        }
        // The First pivot drops centering, so the first child sits at zero and the rest step by
        // the spacing from there.
        if (_previousPivot == PivotType.First)
        {
            previousSpaceOffset = 0;
        }
        if (_nextPivot == PivotType.First)
        {
            nextSpaceoffset = 0;
        }

        for (var i = 0; i < beDeployeds.Count; ++i)
        {
            var curIndex = i;
            var previousSpace   = previousSpaceOffset;
            var nextSpace       = nextSpaceoffset;
            // 限界値が設定されている場合は格子状に並ぶ
            if (_limit != 0)
            {
                // These give the column within a row and the row number. For example, i = 6 with a
                // limit of 3 lands in column 0 of row 2.
                curIndex    =        i % _limit;
                nextSpace   += _nextSpace * (i / _limit);
            }
            previousSpace += _previousSpace * curIndex;

            // Starting from zero leaves the axis chosen by neither dimension at local 0.
            var pos = Vector3.zero;
            pos = UpdatePosFromeDimension(pos, _previousDimension, previousSpace);
            pos = UpdatePosFromeDimension(pos, _nextDimension, nextSpace);
            beDeployeds[i].transform.localPosition = pos;
        }
    }

    private Vector3 UpdatePosFromeDimension(Vector3 pos, Dimension dimension, float value)
    {
        if (dimension == Dimension.x)
        {
            pos.x = value;
        }
        else if (dimension == Dimension.y)
        {
            pos.y = value;
        }
        else if (dimension == Dimension.z)
        {
            pos.z = value;
        }
        return pos;
    }
}
