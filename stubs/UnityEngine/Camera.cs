// Stand-in for the Unity engine: Camera (main camera, field of view, rays through the 800x480 screen).
using System;

namespace UnityEngine
{
	[Flags] public enum DepthTextureMode { None = 0, Depth = 1 }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public DepthTextureMode depthTextureMode;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			float tan = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float aspect = (float)Screen.width / Screen.height;
			Vector3 local = new Vector3((position.x / Screen.width * 2f - 1f) * tan * aspect, (position.y / Screen.height * 2f - 1f) * tan, 1f);
			// The ray starts at the camera here, while Unity starts it on the near plane.
			return new Ray(transform.position, transform.TransformDirection(local));
		}
	}
}
