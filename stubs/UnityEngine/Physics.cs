// Stand-in for the Unity engine, not the engine: bodies and colliders are kept as the scene sets them
// and rays are cast against the capsules of the scene; no physics step is simulated.
using System;

namespace UnityEngine
{
	public enum RigidbodyConstraints { None, FreezeAll }

	public class Rigidbody : Component
	{
		public RigidbodyConstraints constraints;
		public bool useGravity = true;
		public Vector3 position { get { return transform.position; } }

		public void MovePosition(Vector3 position)
		{
			transform.position = position;
		}
	}

	public class Collider : Component
	{
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public int direction = 1;
		public float radius = 0.5f;
		public float height = 2;

		// The point of the capsule's axis nearest to that point.
		internal Vector3 Nearest(Vector3 point)
		{
			Vector3 axis = Quaternion.Rotate(transform.rotation, new Vector3(direction == 0 ? 1 : 0, direction == 1 ? 1 : 0, direction == 2 ? 1 : 0));
			Vector3 end = axis * Math.Max(height / 2 - radius, 0);
			Vector3 middle = transform.position + Quaternion.Rotate(transform.rotation, center);
			float along = Math.Clamp(Vector3.Dot(point - middle, axis), -end.magnitude, end.magnitude);
			return middle + axis * along;
		}

		// The first point along the ray within radius of the axis. The gap to the axis changes
		// convexly along a ray, so its least is found first and then where it meets radius.
		internal bool Hit(Vector3 origin, Vector3 ray, float limit, out float distance)
		{
			Func<float, float> gap = t => (origin + ray * t - Nearest(origin + ray * t)).magnitude;
			distance = 0;
			float low = 0, high = Math.Min(limit, 1e5f);
			if (gap(0) <= radius)
				return false;
			for (int i = 0; i < 100; i++)
			{
				if (gap(low + (high - low) / 3) < gap(high - (high - low) / 3))
					high -= (high - low) / 3;
				else
					low += (high - low) / 3;
			}
			if (gap(low) > radius)
				return false;
			high = low;
			low = 0;
			for (int i = 0; i < 60; i++)
			{
				if (gap((low + high) / 2) > radius)
					low = (low + high) / 2;
				else
					high = (low + high) / 2;
			}
			distance = high;
			return true;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public Vector3 normal;
	}

	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			return Raycast(origin, direction, out hitInfo, float.PositiveInfinity);
		}

		// The nearest capsule of an active object that the ray meets; one that holds the origin is
		// not hit.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			Vector3 ray = direction.normalized;
			float nearest = maxDistance;
			foreach (GameObject go in Engine.scene)
				if (go.active)
					foreach (Component c in go.components)
						if (c is CapsuleCollider capsule && capsule.Hit(origin, ray, nearest, out float distance))
						{
							nearest = distance;
							hitInfo.collider = capsule;
						}
			if (hitInfo.collider == null)
				return false;
			hitInfo.point = origin + ray * nearest;
			hitInfo.normal = (hitInfo.point - ((CapsuleCollider)hitInfo.collider).Nearest(hitInfo.point)).normalized;
			return true;
		}
	}
}
