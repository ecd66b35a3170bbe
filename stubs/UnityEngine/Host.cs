// Stand-in for the engine's player loop: the part the engine itself does in a game. A host (the
// start or a test) builds objects, then steps frames: pending Awake/OnEnable/Start, Update of every
// active and enabled behaviour, Invoke calls that fall due, tween steps and Rigidbody motion.
// Engine callbacks written as private methods are reached by reflection, as the engine does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public const float FrameTime = 1f / 60f;
		internal static readonly List<GameObject> Objects = new List<GameObject>();
		static readonly List<(MonoBehaviour target, string method, float due)> timers = new List<(MonoBehaviour, string, float)>();
		static float now;

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			return Objects.ToArray().SelectMany(o => o.components.ToArray()).OfType<MonoBehaviour>();
		}

		static bool Running(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

		// Calls the parameterless method of that name, private or public, as the engine does.
		static void Call(MonoBehaviour target, string method)
		{
			for (Type t = target.GetType(); t != null; t = t.BaseType) {
				MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m != null) { m.Invoke(target, null); return; }
			}
		}

		// Runs OnEnable/OnDisable on every woken behaviour whose running state has changed.
		internal static void Sync()
		{
			foreach (MonoBehaviour b in Behaviours()) {
				if (!b.awoken || b.onEnabledCalled == Running(b)) continue;
				b.onEnabledCalled = !b.onEnabledCalled;
				Call(b, b.onEnabledCalled ? "OnEnable" : "OnDisable");
			}
		}

		internal static void Schedule(MonoBehaviour target, string method, float time)
		{
			timers.Add((target, method, now + time));
		}

		public static void Step()
		{
			Time.deltaTime = FrameTime;
			now += FrameTime;
			foreach (MonoBehaviour b in Behaviours())
				if (!b.awoken && !b.destroyed && b.gameObject.activeInHierarchy) { b.awoken = true; Call(b, "Awake"); }
			Sync();
			foreach (MonoBehaviour b in Behaviours())
				if (b.awoken && !b.started && Running(b)) { b.started = true; Call(b, "Start"); }
			foreach (MonoBehaviour b in Behaviours())
				if (b.started && Running(b)) Call(b, "Update");
			foreach (var timer in timers.Where(t => t.due <= now + 1e-4f).OrderBy(t => t.due).ToList()) {
				timers.Remove(timer);
				if (!timer.target.destroyed) Call(timer.target, timer.method);
			}
			LeanTween.Step(FrameTime);
			foreach (Rigidbody body in Objects.ToArray().Select(o => o.GetComponent<Rigidbody>()).Where(r => r != null && !r.isKinematic))
				body.transform.position += body.velocity * FrameTime;
		}

		public static void Run(float seconds)
		{
			for (float t = 0; t < seconds; t += FrameTime) Step();
		}

		// Clears the world: objects, timers, tweens, prefs, input and what the services noted.
		public static void Clear()
		{
			foreach (GameObject o in Objects.ToArray()) o.Kill();
			timers.Clear();
			LeanTween.Clear();
			PlayerPrefs.ints.Clear();
			Input.mousePosition = Vector3.zero;
			Input.acceleration = Vector3.zero;
			AudioSource.PlayedClips.Clear();
			GameAnalyticsSDK.GameAnalytics.Events.Clear();
			now = 0;
		}
	}
}
