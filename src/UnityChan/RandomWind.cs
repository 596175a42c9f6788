/*
 * Each frame writes one shared spring force to every spring bone listed by the SpringManager on
 * this object: a Perlin-noise sway on X while the on-screen toggle is on, zero otherwise.
 */
using UnityEngine;

namespace UnityChan
{
	// シェイプファイル、ストレートを自動的にゆらゆらさせるスクリプト
	public class RandomWind : MonoBehaviour
	{
		private SpringBone[] springBones;
		
		public bool isWindActive = true; // ゆれのオン・オフフラグ
		
		// Use this for initialization
		void Start ()
		{
			springBones = GetComponent<SpringManager>().springBones;
		}
		
		// Update is called once per frame
		void Update ()
		{
			Vector3 tmpWindDirection = Vector3.zero;
			if (isWindActive) {
				// PerlinNoise gives roughly 0 to 1, so the push is about 0 to 0.005 along X.
				tmpWindDirection = new Vector3 (Mathf.PerlinNoise (Time.time, 0) * 0.005f, 0.0f, 0.0f);
			}
			for (int i=0; i<springBones.Length; i++) {
				springBones [i].springForce = tmpWindDirection;
			}
		}
		
		// ボタン表示などの処理
		private void OnGUI ()
		{
			// 画面表示用のラベルの設定
			Rect tmpLabelRect = new Rect (10, Screen.height - 40, 400, 30);
			
			// ゆれのオン・オフボタンの表示
			isWindActive = GUI.Toggle (tmpLabelRect, isWindActive, "Random Wind");
		}
	}
}
