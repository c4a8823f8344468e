// Unity engine stand-in (not Unity): physics components, plainly. There is no simulation: bodies and
// wheels hold their values, the host sets the readings a simulation would (wheel rpm, ground contact,
// slip) and delivers collisions and triggers; the ground is one flat plane at y = 0. See ENGINE.md.
using System;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 centerOfMass;
		public float drag;
		public float mass = 1;
		/// <summary>One physics step of the force: velocity changes by force / mass * fixedDeltaTime.</summary>
		public void AddForceAtPosition(Vector3 force, Vector3 position) { velocity = velocity + force / mass * Time.fixedDeltaTime; }
	}

	public class Collider : Component { }

	public class BoxCollider : Collider { }

	public struct JointSpring
	{
		public float spring, damper;
	}

	public struct WheelFrictionCurve
	{
		public float extremumSlip;
	}

	public struct WheelHit
	{
		public Vector3 point;
		public float sidewaysSlip;
	}

	public class WheelCollider : Collider
	{
		public float motorTorque, brakeTorque, steerAngle;
		public float radius = 0.5f, suspensionDistance = 0.3f;
		public JointSpring suspensionSpring;
		public Vector3 center;
		public WheelFrictionCurve forwardFriction = new WheelFrictionCurve { extremumSlip = 1 };
		public WheelFrictionCurve sidewaysFriction = new WheelFrictionCurve { extremumSlip = 1 };
		/// <summary>Readings the host sets as the simulation would.</summary>
		public float rpm, sidewaysSlip;
		public bool isGrounded;

		/// <summary>Contact with the ground plane straight below the wheel, when grounded.</summary>
		public bool GetGroundHit(out WheelHit hit)
		{
			Vector3 c = transform.TransformPoint(center);
			hit = new WheelHit { point = new Vector3(c.x, 0, c.z), sidewaysSlip = sidewaysSlip };
			return isGrounded;
		}
	}

	public class Collision
	{
		public Collider collider;
		public Vector3 relativeVelocity;
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public struct RaycastHit
	{
		public Vector3 point;
	}

	public static class Physics
	{
		/// <summary>Hits the ground plane y = 0 only.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			hitInfo = default(RaycastHit);
			Vector3 d = direction.normalized;
			if (d.y >= 0 || origin.y < 0) return false;
			float t = origin.y / -d.y;
			if (t > distance) return false;
			hitInfo.point = origin + d * t;
			return true;
		}
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Material() { }
		public Material(Material source) { color = source.color; name = source.name; }
	}

	public class Renderer : Component
	{
		public Material material = new Material();
		public bool enabled = true;
	}

	public class MeshRenderer : Renderer { }
}
