using UnityEngine;

/// <summary>GameObjectの拡張メソッド</summary>
public static class GameObjectExtensions
{
    /// <summary>A new child at local zero.</summary>
    public static GameObject CreateChild(this GameObject self, string name)
    {
        var child = new GameObject(name);
        child.transform.SetParent(self.transform);
        child.transform.localPosition = Vector3.zero;
        return child;
    }

    /// <summary>Looks on itself, then its children, then its parents.</summary>
    public static T GetComponentInFamily<T>(this GameObject self) where T : Component
    {
        var component = self.GetComponentInChildren<T>();
        return component != null ? component : self.GetComponentInParent<T>();
    }
}
