// Stand-in for the Unity engine: the components that the game's scripts use — GUI elements,
// assets, animation, camera, rigidbody and box collider — with the plainest behaviour.
using System;

namespace UnityEngine
{
	public class Texture : Object
	{
	}

	public class AudioClip : Object
	{
	}

	/// <summary>Placed in viewport units by its transform, sized in pixels by pixelInset.</summary>
	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Rect pixelInset;

		public Rect screenRect
		{
			get
			{
				Vector3 p = transform.position;
				return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
			}
		}

		public bool HitTest(Vector3 screenPosition)
		{
			return screenRect.Contains(screenPosition);
		}
	}

	public class GUIText : Behaviour
	{
		public string text = "";
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}

	/// <summary>Clips have no length here: the clip last played is the one playing.</summary>
	public class Animation : Behaviour
	{
		public string playing;
		public string queued;

		public bool Play(string clip)
		{
			playing = clip;
			return true;
		}

		public void CrossFade(string clip)
		{
			playing = clip;
		}

		public void PlayQueued(string clip)
		{
			queued = clip;
		}

		public bool IsPlaying(string clip)
		{
			return playing == clip;
		}
	}

	public class Camera : Behaviour
	{
		/// <summary>The camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindWithTag("MainCamera");
				return go == null ? null : go.GetComponent<Camera>();
			}
		}

		public static Camera mainCamera
		{
			get { return main; }
		}
	}

	public enum ForceMode
	{
		Force,
		Impulse
	}

	/// <summary>Each fixed step adds gravity when useGravity and moves the body by its velocity;
	/// there is no collision response.</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool useGravity = true;
		public float mass = 1;
		internal Vector3 force;

		public void AddForce(Vector3 f, ForceMode mode = ForceMode.Force)
		{
			if (mode == ForceMode.Impulse)
				velocity += f / mass;
			else
				force += f;
		}

		public void AddForceAtPosition(Vector3 f, Vector3 position, ForceMode mode = ForceMode.Force)
		{
			AddForce(f, mode);
			AddTorque(Vector3.Cross(position - transform.position, f));
		}

		public void AddRelativeForce(Vector3 f)
		{
			AddForce(transform.rotation * f);
		}

		public void AddTorque(Vector3 torque)
		{
			angularVelocity += torque / mass;
		}
	}

	/// <summary>A box: centre and size in the object's space, not turned with it.</summary>
	public class Collider : Behaviour
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public bool isTrigger;

		internal Vector3 min
		{
			get { return Middle() - Half(); }
		}

		internal Vector3 max
		{
			get { return Middle() + Half(); }
		}

		Vector3 Middle()
		{
			return transform.position + Vector3.Scale(transform.localScale, center);
		}

		Vector3 Half()
		{
			Vector3 s = Vector3.Scale(transform.localScale, size) / 2;
			return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
		}

		internal bool Holds(Vector3 p)
		{
			Vector3 a = min;
			Vector3 b = max;
			return p.x >= a.x && p.x <= b.x && p.y >= a.y && p.y <= b.y && p.z >= a.z && p.z <= b.z;
		}

		internal bool Overlaps(Collider other)
		{
			Vector3 a = min, b = max, c = other.min, d = other.max;
			return a.x <= d.x && c.x <= b.x && a.y <= d.y && c.y <= b.y && a.z <= d.z && c.z <= b.z;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;

		public Transform transform
		{
			get { return collider == null ? null : collider.transform; }
		}
	}

	public static class Physics
	{
		/// <summary>The nearest enabled collider of an active object along the ray within the
		/// distance; a collider that holds the ray's origin is not hit. Triggers are hit too.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			Vector3 dir = direction.normalized;
			float nearest = float.MaxValue;
			foreach (Collider c in Host.Colliders())
			{
				if (c.Holds(origin))
					continue;
				float t = Entry(origin, dir, c.min, c.max);
				if (t >= 0 && t <= distance && t < nearest)
				{
					nearest = t;
					hitInfo.collider = c;
					hitInfo.distance = t;
					hitInfo.point = origin + dir * t;
				}
			}
			return hitInfo.collider != null;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, float distance)
		{
			RaycastHit hit;
			return Raycast(origin, direction, out hit, distance);
		}

		/// <summary>Where the ray enters the box, or -1 when it misses.</summary>
		static float Entry(Vector3 o, Vector3 d, Vector3 min, Vector3 max)
		{
			float near = 0, far = float.MaxValue;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, mins = { min.x, min.y, min.z }, maxs = { max.x, max.y, max.z };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(ds[i]) < 1e-7f)
				{
					if (os[i] < mins[i] || os[i] > maxs[i])
						return -1;
					continue;
				}
				float t1 = (mins[i] - os[i]) / ds[i];
				float t2 = (maxs[i] - os[i]) / ds[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near <= far ? near : -1;
		}
	}
}
