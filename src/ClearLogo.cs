/*
 * Shows the clear logo for the current stage. Init picks _logoList[StageNo - 1], so stage 1 uses
 * index 0, and Show turns on the Image and its TweenScale.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClearLogo : SingletonMonoBehaviour<ClearLogo>
{
    [SerializeField]
    private List<Sprite> _logoList = new List<Sprite>();

    protected override void Init()
    {
        base.Init();
        GetComponent<UnityEngine.UI.Image>().sprite = _logoList[CacheData.Entity.StageNo - 1];
    }

    public void Show()
    {
        GetComponent<UnityEngine.UI.Image>().enabled = true;
        GetComponent<TweenScale>().enabled = true;
    }
}
