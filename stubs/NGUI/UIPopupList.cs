// Stand-in for NGUI's UIPopupList (store package, not available here): items and a selected value; no drop-down drawn, the host sets value.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A changed non-null value runs onChange with current set to this list; changes inside callbacks
/// run none.
/// </summary>
public class UIPopupList : MonoBehaviour
{
    public static UIPopupList current;

    public List<string> items = new List<string>();
    public List<EventDelegate> onChange = new List<EventDelegate>();

    private string _selectedItem;
    private bool _executing;

    public string value
    {
        get { return _selectedItem; }
        set
        {
            if (_selectedItem == value)
            {
                return;
            }
            _selectedItem = value;
            if (_selectedItem != null)
            {
                TriggerCallbacks();
            }
        }
    }

    private void TriggerCallbacks()
    {
        if (_executing)
        {
            return;
        }
        _executing = true;
        UIPopupList previous = current;
        current = this;
        try
        {
            EventDelegate.Execute(onChange);
        }
        finally
        {
            current = previous;
            _executing = false;
        }
    }
}
