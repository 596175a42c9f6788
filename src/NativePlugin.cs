/*
 * Creates an Android Java object whose class name is a fixed package prefix joined to the given
 * name; with a null or empty name nothing is created and the field keeps its value.
 */
using System;
using UnityEngine;

/// <summary>
/// ネイティブで実装したメソッドをC#から参照するためのクラス
/// </summary>
public class NativePlugin : MonoBehaviour
{
	/// <summary>
	/// クラス名フォーマット
	/// </summary>
	const string ANDROIND_CLASS_NAME_FORMAT = "jp.torlalix.SoumenTwo.{0}";

	/// <summary>
	/// Android
	/// </summary>
	protected AndroidJavaObject _androidPlugin;

	/// <summary>
	/// 初期化
	/// </summary>
	public void Init(Func<string, IntPtr> init, string androindClassName = "")
	{
		// androidの場合
		if(!string.IsNullOrEmpty(androindClassName)) {
			// For a name "Foo" the result is the prefix followed by ".Foo".
			var className = string.Format(ANDROIND_CLASS_NAME_FORMAT, androindClassName);
			Debug.Log("ネイティブプラグイン名 : " + className);
			_androidPlugin = new AndroidJavaObject(className);
		}
	}
}
