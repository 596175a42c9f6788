using UnityEngine;
using ProBuilder2.Common;

namespace ProBuilder2.Examples
{
	public class HueCube : MonoBehaviour
	{
		pb_Object pb;

		void Start ()
		{
			pb = pb_ShapeGenerator.CubeGenerator(Vector3.one);

			int faceCount = pb.sharedIndices.Length;

			Color[] hue = new Color[faceCount];

			// Apply some hsv color to each shared vertex group
			for(int i = 0; i < faceCount; i++)
			{
				// Hue steps evenly round the circle: with 8 groups, group 2 gets 2/8 × 360 = 90
				// degrees.
				hue[i] = HSVtoRGB(i / (float)faceCount * 360f, 1f, 1f);
			}

			Color[] colors = pb.colors;

			// Walk all shared vertex groups, and set the color for each vertex contained with in.
			for(int i = 0; i < pb.sharedIndices.Length; i++)
			{
				foreach(int key in pb.sharedIndices[i].array)
					colors[key] = hue[i];
			}

			// Apply the newly made colors array
			pb.SetColors(colors);

			// Build the mesh.
			pb.Refresh();
		}

		static Color HSVtoRGB(float h, float s, float v)
		{
			if(s == 0f)
				return new Color(v,v,v,1f);

			// Splits the hue into six 60-degree sectors; i picks the sector and f is the 0–1
			// position inside it.
			h /= 60f;
	
			float a, b, c;

			int i = (int)Mathf.Floor(h);
			float f = h - i;
			float p = v * (1f-s);
			float q = v * (1f-s*f);
			float t = v * (1f-s*(1f-f));
			
			switch(i)
			{
				case 0:
					a = v;
					b = t;
					c = p;
					break;
				
				case 1:
					a = q;
					b = v;
					c = p;
					break;

				case 2:
					a = p;
					b = v;
					c = t;
					break;

				case 3:
					a = p;
					b = q;
					c = v;
					break;

				case 4:
					a = t;
					b = p;
					c = v;
					break;

				// Sector 5; also catches any hue of 360 or more.
				default:
					a = v;
					b = p;
					c = q;
					break;
			}
			return new Color(a, b, c, 1f);
		}
	}
}
