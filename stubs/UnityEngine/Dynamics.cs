// Stand-in for Unity rigid-body and wheel physics, collisions, legacy particles, mesh combining and immediate-mode GUI: they hold their settings; nothing is simulated or drawn.
using System.Collections.Generic;
using UnityEngine.Rendering;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity, centerOfMass, inertiaTensor = Vector3.one;
		public float mass = 1f, angularDrag = 0.05f;
		public bool isKinematic;
		public void AddForce(Vector3 force) { }
	}

	public struct JointSpring { public float spring, damper, targetPosition; }
	public struct WheelFrictionCurve { public float extremumValue, asymptoteSlip, asymptoteValue, stiffness; }
	public struct WheelHit
	{
		public Collider collider;
		public Vector3 point, normal;
		public float force, forwardSlip, sidewaysSlip;
	}

	public class WheelCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f, suspensionDistance = 0.3f, motorTorque, brakeTorque, steerAngle, rpm;
		public JointSpring suspensionSpring;
		public WheelFrictionCurve forwardFriction, sidewaysFriction;
		/// <summary>No wheel simulation here: the wheel never touches ground.</summary>
		public bool GetGroundHit(out WheelHit hit) { hit = default(WheelHit); return false; }
	}

	public struct ContactPoint { public Collider thisCollider, otherCollider; }
	public class Collision { public ContactPoint[] contacts = new ContactPoint[0]; }

	public class ParticleEmitter : Component
	{
		public float minEmission, maxEmission;
		public bool emit;
		public Vector3 worldVelocity;
	}
	public class ParticleRenderer : Renderer { }

	public struct CombineInstance { public Mesh mesh; public Matrix4x4 transform; }
	public partial class Mesh { public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices) { } }

	public partial class Renderer
	{
		public Material[] sharedMaterials = new Material[0];
		public Material[] materials { get { return sharedMaterials; } set { sharedMaterials = value; } }
	}
	public partial class MeshRenderer
	{
		public bool receiveShadows = true;
		public ShadowCastingMode shadowCastingMode = ShadowCastingMode.On;
	}

	public partial class Material
	{
		readonly Dictionary<string, Color> mColors = new Dictionary<string, Color>();
		public Color GetColor(string name) { Color c; return mColors.TryGetValue(name, out c) ? c : default(Color); }
		public void SetColor(string name, Color value) { mColors[name] = value; }
	}

	public static class GUI
	{
		public static Color backgroundColor;
		public static void Box(Rect position, string text) { }
		public static void Label(Rect position, string text) { }
		public static bool Button(Rect position, string text) { return false; }
	}
}

namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode { Off, On }
}

namespace UnityEngine
{
	public class AudioClip : Object { }
	public partial class AudioSource
	{
		public AudioClip clip;
		public void PlayOneShot(AudioClip clip) { }
	}

	public static partial class Resources
	{
		/// <summary>The asset registered under that name when it is of that type, else null.</summary>
		public static Object Load(string path, System.Type systemTypeInstance)
		{
			Object asset = Load(path);
			return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
		}
	}
}
