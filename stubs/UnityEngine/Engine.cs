// Stand-in for the game engine (UnityEngine): time, the application, the input device, physics
// bodies and colliders, audio, particles, cameras and materials. They hold their state; nothing is
// heard or drawn, and there is no physics engine. EngineLoop plays the engine's frames.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime;
		internal static float unscaledDeltaTime;
		public static float timeScale = 1;
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine(message); }
		public static void LogError (object message) { Console.Error.WriteLine(message); }
	}

	public static class Application
	{
		public static string persistentDataPath = AppContext.BaseDirectory;
		public static int loadedLevel;

		/// <summary>Drops the scene's objects, all but those kept with DontDestroyOnLoad.</summary>
		public static void LoadLevel (int index)
		{
			loadedLevel = index;
			foreach (GameObject go in GameObject.all.Where(g => g.transform.parent == null && !g.kept).ToList())
				go.DestroyNow();
		}
	}

	/// <summary>The device's tilt sensor; the host sets its values.</summary>
	public class Gyroscope { public bool enabled; }

	public static class Input
	{
		public static Gyroscope gyro = new Gyroscope();
		public static Vector3 acceleration;
	}

	public class Texture : Object {}
	public class AudioClip : Object {}
	public class Camera : Behaviour {}

	public class Material
	{
		public Dictionary<string, float> floats = new Dictionary<string, float>();
		public void SetFloat (string name, float value) { floats[name] = value; }
		public void SetTexture (string name, Texture value) {}
	}

	public class MeshRenderer : Component { public Material material = new Material(); }

	public class ParticleSystem : Component
	{
		public Color startColor = Color.white;
		public bool loop = true, isPlaying;
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public bool loop, isPlaying;
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
		public void Pause () { isPlaying = false; }
	}

	public static class AudioListener
	{
		public static float volume = 1;
		public static bool pause;
	}

	/// <summary>A body that moves by its velocity each fixed step.</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity, centerOfMass;
		public Vector3 GetPointVelocity (Vector3 worldPoint) { return velocity; }
	}

	public class Collider : Component
	{
		public Rigidbody attachedRigidbody { get { return GetComponent<Rigidbody>(); } }
	}

	public class Collision { public GameObject gameObject; }
	public struct RaycastHit { public Vector3 point; }

	public struct WheelHit
	{
		public Collider collider;
		public Vector3 point;
		public float sidewaysSlip;
	}

	/// <summary>Reports the ground collider and the sideways slip that the vehicle gives it.</summary>
	public class WheelCollider : Collider
	{
		public float suspensionDistance = 0.2f, radius = 0.35f, rpm, sidewaysSlip;
		public Collider ground;

		public bool GetGroundHit (out WheelHit hit)
		{
			hit = new WheelHit { collider = ground, point = transform.position - transform.up * radius, sidewaysSlip = sidewaysSlip };
			return ground;
		}
	}

	public static class Physics
	{
		/// <summary>There is no physics scene: a ray hits nothing.</summary>
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			return false;
		}
	}

	/// <summary>Editor drawing: draws nothing here.</summary>
	public static class Gizmos
	{
		public static Color color;
		public static void DrawSphere (Vector3 center, float radius) {}
		public static void DrawLine (Vector3 from, Vector3 to) {}
	}

	/// <summary>The engine's frame loop, for the host program and the tests: Advance plays frames,
	/// DropAll drops every object.</summary>
	public static class EngineLoop
	{
		internal class Pending { public MonoBehaviour owner; public string method; public double at; }

		internal static List<Pending> invokes = new List<Pending>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static double time, fixedTime;
		internal static int frameCount;
		const float frame = 1 / 60f, fixedStep = 0.02f;

		public static void Advance (float seconds)
		{
			for (int n = (int)Math.Round(seconds / frame); n > 0; n--) Frame();
		}

		public static void DropAll ()
		{
			foreach (GameObject go in GameObject.all.Where(g => g.transform.parent == null).ToList()) go.DestroyNow();
			invokes.Clear();
			coroutines.Clear();
			Time.timeScale = 1;
		}

		static List<Behaviour> Live (string method)
		{
			return Behaviour.all.Where(b => b.started && b.isActiveAndEnabled && b.Has(method)).ToList();
		}

		static void Run (string method)
		{
			foreach (Behaviour b in Live(method))
				if (b.isActiveAndEnabled) b.Call(method);
		}

		static void Frame ()
		{
			frameCount++;
			foreach (Behaviour b in Behaviour.all.Where(b => !b.started && b.awoken && b.isActiveAndEnabled).ToList())
			{
				b.started = true;
				b.Call("Start");
			}

			double end = time + frame * Time.timeScale;
			while (fixedTime + fixedStep <= end + 1e-6)
			{
				fixedTime += fixedStep;
				time = fixedTime;
				Time.deltaTime = fixedStep;
				Run("FixedUpdate");
				foreach (Rigidbody body in GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody>()).ToList())
					body.transform.position += body.velocity * fixedStep;
			}
			time = end;
			Time.deltaTime = frame * Time.timeScale;
			Time.unscaledDeltaTime = frame;

			Run("Update");
			foreach (Pending p in invokes.Where(p => p.at <= time + 1e-6).OrderBy(p => p.at).ToList())
			{
				invokes.Remove(p);
				if (p.owner) p.owner.Call(p.method);
			}
			coroutines.RemoveAll(c => !c.owner);
			foreach (Coroutine c in coroutines.Where(c => c.wakeAt <= time + 1e-6).ToList())
				if (coroutines.Contains(c) && c.lastFrame != frameCount) c.Step();
			Run("LateUpdate");
		}
	}
}
