// Stand-in for the engine's services that the scripts use: PlayerPrefs (kept in memory),
// Animator (keeps its parameters), audio (no sound device), Camera, Input (set by the host),
// colliders, Rigidbody (velocity only, no collisions), ParticleSystem and two attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key, int defaultValue = 0) { return ints.TryGetValue(key, out int v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { ints[key] = value; }
		// Nothing outlives the run here: the values stay in memory.
		public static void Save() { }
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public int GetInteger(string name) { return parameters.TryGetValue(name, out object v) ? (int)v : 0; }
		public void SetTrigger(string name) { parameters[name] = true; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		// The clips played through PlayClipAtPoint, in order.
		public static readonly List<AudioClip> PlayedClips = new List<AudioClip>();
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { PlayedClips.Add(clip); }
	}

	public class Camera : Behaviour
	{
		static Camera mainCamera;
		public static Camera main {
			get {
				if (mainCamera == null) mainCamera = new GameObject("Main Camera").AddComponent<Camera>();
				return mainCamera;
			}
		}

		// Screen point = world point; z is the distance in front of the camera.
		public Vector3 ScreenToWorldPoint(Vector3 p) { return new Vector3(p.x, p.y, transform.position.z + p.z); }
	}

	public static class Input
	{
		public static Vector3 mousePosition { get; set; }
		public static Vector3 acceleration { get; set; }
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class MeshCollider : Collider { }

	public class Collider2D : Behaviour { }

	public enum ForceMode { Force, Impulse }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			velocity += mode == ForceMode.Impulse ? force : force * Time.deltaTime;
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public RequireComponent(Type type) { }
	}
}
