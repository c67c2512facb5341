// Stand-in for Unity rendering objects (Material, Camera, Light, LensFlare, ParticleSystem): they hold their settings; nothing is drawn.
using System.Linq;

namespace UnityEngine
{
	public partial class Material : Object
	{
		public Color color = Color.white;

		public Material() { }
		public Material(Material source) { name = source.name; color = source.color; }

		public void SetFloat(string propertyName, float value) { }
	}

	public class Camera : Behaviour
	{
		/// <summary>The first enabled camera tagged MainCamera, as Unity finds it.</summary>
		public static Camera main
		{
			get { return Engine.FindObjects(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => !c.gameObject.mAsset && c.isActiveAndEnabled && c.CompareTag("MainCamera")); }
		}

		/// <summary>Half the view's height in world units (an orthographic camera).</summary>
		public float orthographicSize = 5f;
		public float fieldOfView = 60f;

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float height = 2f * orthographicSize, width = height * Screen.width / Screen.height;
			return transform.TransformPoint(new Vector3((position.x - 0.5f) * width, (position.y - 0.5f) * height, position.z));
		}
	}

	public class Light : Behaviour
	{
		public float range = 10f, intensity = 1f, spotAngle = 30f;
		public int cullingMask = -1;
	}

	public class LensFlare : Behaviour
	{
		public float brightness = 1f;
	}

	public class ParticleSystem : Component
	{
		float mStartSpeed = 5f;

		public MainModule main { get { return new MainModule(this); } }

		/// <summary>A view of the system's main settings; setting a value sets it on the system, as in Unity.</summary>
		public struct MainModule
		{
			readonly ParticleSystem mSystem;
			internal MainModule(ParticleSystem system) { mSystem = system; }
			public float startSpeed { get { return mSystem.mStartSpeed; } set { mSystem.mStartSpeed = value; } }
		}
	}
}
