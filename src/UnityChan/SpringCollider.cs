/*
 * Holds a sphere radius and draws it as a green wire sphere while the object is selected.
 */
using UnityEngine;

namespace UnityChan
{
	public class SpringCollider : MonoBehaviour
	{
		//大きさ
		public float radius = 0.5f;
		
		// Gizmoの表示
		private void OnDrawGizmosSelected ()
		{
			Gizmos.color = Color.green;
			Gizmos.DrawWireSphere (transform.position, radius);
		}
	}
}
