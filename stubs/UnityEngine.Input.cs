// Stand-in for the Unity engine's input, camera and physics: the host queues a touch or a key for
// one frame, and a ray from a screen pixel finds the nearest box collider in its way.
using System;
using System.Linq;

namespace UnityEngine
{
	public enum TouchPhase
	{
		Began
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		static Touch[] queuedTouches = new Touch[0];
		static KeyCode? queuedKey;

		public static Touch[] touches => queuedTouches;
		public static int touchCount => queuedTouches.Length;
		public static Vector3 mousePosition { get; private set; }
		public static bool GetMouseButtonDown(int button) => button == 0 && touchCount > 0;
		public static bool GetKeyDown(KeyCode key) => queuedKey == key;

		/// <summary>For the host: a touch, and the mouse with it, that begins at this pixel in the next frame.</summary>
		public static void QueueTouch(Vector2 pixel)
		{
			queuedTouches = new[] { new Touch { position = pixel, phase = TouchPhase.Began } };
			mousePosition = pixel;
		}

		/// <summary>For the host: a key pressed in the next frame.</summary>
		public static void QueueKey(KeyCode key) => queuedKey = key;

		internal static void Clear()
		{
			queuedTouches = new Touch[0];
			queuedKey = null;
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	/// <summary>Looks straight ahead along z; a screen of 720 by 1280 pixels, 100 pixels a unit,
	/// centred on the camera.</summary>
	public class Camera : Behaviour
	{
		const float pixelsPerUnit = 100, width = 720, height = 1280;
		public Color backgroundColor;

		public Ray ScreenPointToRay(Vector3 pixel)
		{
			Vector3 offset = new Vector3((pixel.x - width / 2) / pixelsPerUnit, (pixel.y - height / 2) / pixelsPerUnit, 0);
			return new Ray { origin = transform.position + offset, direction = new Vector3(0, 0, 1) };
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 offset = position - transform.position;
			return new Vector3(offset.x * pixelsPerUnit + width / 2, offset.y * pixelsPerUnit + height / 2, offset.z);
		}
	}

	public class Collider : Component
	{
	}

	/// <summary>Centred on its transform, not turned.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
	}

	public static class Physics
	{
		/// <summary>The nearest box of an active GameObject whose layer is in the mask.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			float nearest = float.MaxValue;
			foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>().Where(b => (layerMask & (1 << b.gameObject.layer)) != 0))
			{
				float enter = 0, exit = maxDistance;
				for (int axis = 0; axis < 3; axis++)
				{
					float origin = ray.origin[axis], direction = ray.direction[axis];
					float low = box.transform.position[axis] - box.size[axis] / 2, high = low + box.size[axis];
					if (direction == 0)
					{
						if (origin < low || origin > high) exit = -1;
						continue;
					}
					float a = (low - origin) / direction, b = (high - origin) / direction;
					enter = Math.Max(enter, Math.Min(a, b));
					exit = Math.Min(exit, Math.Max(a, b));
				}
				if (enter <= exit && enter < nearest)
				{
					nearest = enter;
					hitInfo.collider = box;
				}
			}
			return hitInfo.collider != null;
		}
	}
}
