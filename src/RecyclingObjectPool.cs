/*
 * Keeps one inactive template for each prefab under Resources/Prefab/RecyclingObject, keyed by
 * name, plus a list of released instances for each name. Get hands out a pooled instance if there
 * is one, or else clones the template. It then activates the object and calls
 * RecyclingObject.Init. Release calls RecyclingObject.Release, deactivates the object and returns
 * it to its list. Keys depend on object names, so an instance's name must stay unchanged between
 * Get and Release.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// オブジェクトプール
/// ゲーム開始時に多めにゲームオブジェクト生成しておきステージ上に表示する際は新規に生成せずに管理しているスタックに移すだけ。
/// 掃除する際もGameObject.DestroyではなくPoolを開放するだけ。
/// これで軽負荷なゲームにすることが出来るます。
/// </summary>
public class RecyclingObjectPool : MonoBehaviour
{

    private Dictionary<string, GameObject> _originalDict = new Dictionary<string, GameObject>();
    private Dictionary<string, List<GameObject>> _pool = new Dictionary<string, List<GameObject>>();

    private void Awake()
    {
        List<GameObject> objectList
            = new List<GameObject>(
                Resources.LoadAll<GameObject>("Prefab/RecyclingObject"));

        for (int i = 0; i < objectList.Count; i++)
        {
            GameObject o = Instantiate(objectList[i]);
            o.transform.parent = transform;
            // Instantiate adds "(Clone)" to the name, so the prefab's name is restored here; the
            // pool keys and the lookups in Release depend on it.
            o.name = objectList[i].name;
            o.transform.position = Vector3.zero;

            // Templates are only ever cloned and never handed out, so each list starts empty.
            _originalDict[o.name] = o;
            _pool[o.name] = new List<GameObject>();
            o.SetActive(false);
        }
    }

    /// <summary>
    /// 指定したオブジェクトを表示する
    /// </summary>
    /// <param name="objectName">オブジェクト名</param>
    public GameObject Get(string objectName)
    {
        GameObject o = null;

        // An unknown or empty name is logged and gets null.
        if (objectName.IsNullOrEmpty())
        {
            Debug.LogError("名前がありません！");
            return null;
        }
		else if (!_pool.ContainsKey(objectName))
		{
			Debug.LogError(objectName + "はありません！");
			return null;
		}

		if (_pool[objectName].Count > 0)
        {
            o = _pool[objectName][0];
            // A pooled instance is taken out of the list while in use, so the same object is not
            // handed out again until it is released.
            _pool[objectName].Remove(o);
        }
        else
        {
            o = Instantiate(_originalDict[objectName]);
            o.name = objectName;
		   	o.transform.parent = transform;
        }

        o.SetActive(true);

        if (o.GetComponent<RecyclingObject>() != null)
            o.GetComponent<RecyclingObject>().Init();

        return o;
    }

    /// <summary>
    /// 指定したオブジェクトを非表示にして再利用できるようにする
    /// </summary>
    /// <param name="target">GameObject</param>
    public void Release(GameObject target)
    {
        if (target.GetComponent<RecyclingObject>() != null)
            target.GetComponent<RecyclingObject>().Release();

        target.SetActive(false);
		target.transform.parent = transform;
        // Depends on the object's name being one of the keys loaded in Awake.
        _pool[target.name].Add(target);
    }
}
