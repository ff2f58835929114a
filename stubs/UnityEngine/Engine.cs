// Engine stand-in host: the frame loop the Unity player would run (Start, Update, coroutines,
// LateUpdate, end-of-frame destroys and scene loads). Hosts and tests call Frame()/Run(n); Reset() clears all.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();

		internal static void Register(GameObject go) { objects.Add(go); }
		internal static IEnumerable<GameObject> AllObjects() { return objects.Where(o => !o.destroyed).ToArray(); }

		/// <summary>Destroys every object, stops every coroutine and resets time, input and the scene.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) if (!go.destroyed) DestroyNow(go);
			objects.Clear();
			coroutines.Clear();
			destroys.Clear();
			Time.Reset();
			Input.Reset();
			SceneManager.Reset();
		}

		public static void Run(int frames) { for (int i = 0; i < frames; i++) Frame(); }

		/// <summary>Runs frames until the condition holds or maxFrames have run; returns whether it holds.</summary>
		public static bool RunUntil(Func<bool> condition, int maxFrames = 10000)
		{
			for (int i = 0; i < maxFrames && !condition(); i++) Frame();
			return condition();
		}

		/// <summary>
		/// No FixedUpdate or OnGUI is ever called in this frame, unlike Unity's player loop, which
		/// calls both (FixedUpdate once per fixed time step).
		/// </summary>
		public static void Frame()
		{
			Time.Advance();
			List<Behaviour> live = LiveBehaviours();
			foreach (Behaviour b in live) if (!b.started && b.isActiveAndEnabled) CallStart(b);
			foreach (Behaviour b in live) if (b.started && b.isActiveAndEnabled) Call(b, "Update");
			// A coroutine that Start or Update began in this frame and that yielded null is
			// resumed again here, in the same frame, unlike Unity, which resumes it only in the
			// next frame.
			StepCoroutines(false);
			foreach (Behaviour b in LiveBehaviours()) if (b.started && b.isActiveAndEnabled) Call(b, "LateUpdate");
			StepCoroutines(true);
			foreach (var d in destroys.ToArray())
			{
				if (d.at > Time.time) continue;
				destroys.Remove(d);
				if (!d.obj.destroyed) DestroyNow(d.obj);
			}
			SceneManager.ProcessPendingLoad();
			Input.EndFrame();
			Time.frameCount++;
		}

		static List<Behaviour> LiveBehaviours()
		{
			var list = new List<Behaviour>();
			foreach (GameObject go in objects.ToArray())
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray()) if (c is Behaviour b && !b.destroyed) list.Add(b);
			}
			return list;
		}

		static void CallStart(Behaviour b)
		{
			b.started = true;
			object ret = Call(b, "Start");
			if (ret is IEnumerator routine && b is MonoBehaviour mb) StartCoroutine(mb, routine);
		}

		internal static object Call(Component c, string name)
		{
			var m = Messages.Find(c.GetType(), name, null);
			return m == null ? null : Messages.Invoke(c, m, null);
		}

		internal static void Activate(Component c)
		{
			if (!(c is Behaviour b) || b.destroyed) return;
			if (!b.awoken)
			{
				b.awoken = true;
				Call(b, "Awake");
			}
			if (b.enabled && !b.onEnableCalled && b.gameObject.activeInHierarchy && !b.destroyed)
			{
				b.onEnableCalled = true;
				Call(b, "OnEnable");
			}
		}

		internal static void Deactivate(Behaviour b)
		{
			if (!b.onEnableCalled) return;
			b.onEnableCalled = false;
			Call(b, "OnDisable");
		}

		static IEnumerable<GameObject> Subtree(GameObject go)
		{
			yield return go;
			foreach (Transform child in go.transform)
				foreach (GameObject g in Subtree(child.gameObject)) yield return g;
		}

		internal static List<(GameObject, bool)> ActiveStates(GameObject root)
		{
			return Subtree(root).Select(g => (g, g.activeInHierarchy)).ToList();
		}

		internal static void ApplyActivation(List<(GameObject go, bool was)> before)
		{
			foreach (var (go, was) in before)
			{
				if (go.destroyed) continue;
				bool now = go.activeInHierarchy;
				if (now == was) continue;
				foreach (Component c in go.components.ToArray())
				{
					if (now) Activate(c);
					else if (c is Behaviour b)
					{
						Deactivate(b);
						if (b is MonoBehaviour mb) StopAllCoroutines(mb);
					}
				}
			}
		}

		internal static void ScheduleDestroy(Object obj, float t) { destroys.Add((obj, Time.time + t)); }

		internal static void DestroyNow(Object obj)
		{
			if (obj is GameObject go)
			{
				foreach (GameObject g in Subtree(go).Reverse().ToArray())
				{
					foreach (Component c in g.components.ToArray()) DestroyComponent(c, true);
					g.destroyed = true;
					objects.Remove(g);
				}
				if (go.transform.parent != null) go.transform.DetachFromParent();
			}
			else if (obj is Component c)
			{
				if (c is Transform) { DestroyNow(c.gameObject); return; }
				DestroyComponent(c, false);
			}
			else obj.destroyed = true;
		}

		static void DestroyComponent(Component c, bool withObject)
		{
			if (c.destroyed) return;
			if (c is Behaviour b)
			{
				Deactivate(b);
				if (b is MonoBehaviour mb) StopAllCoroutines(mb);
				if (b.awoken) Call(b, "OnDestroy");
			}
			c.destroyed = true;
			if (!withObject) c.gameObject.components.Remove(c);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine(owner, routine);
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				co.done = true;
				return co;
			}
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		// Runs the coroutine until it yields something to wait on; returns when it is waiting or done.
		static void Advance(Coroutine co)
		{
			while (!co.done)
			{
				IEnumerator top = co.stack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					Finish(co);
					return;
				}
				if (co.done) return;
				if (!moved)
				{
					co.stack.Pop();
					if (co.stack.Count == 0) { Finish(co); return; }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
				if (y is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
				co.waitingOn = y ?? co;
				return;
			}
		}

		static void Finish(Coroutine co)
		{
			co.done = true;
			coroutines.Remove(co);
		}

		static bool Ready(Coroutine co, bool endOfFrame)
		{
			object y = co.waitingOn;
			if (y is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame) return false;
			if (y == co) return true;
			if (y is WaitForSeconds) return Time.time >= co.resumeAt;
			if (y is Coroutine other) return other.done;
			if (y is WWW www) return www.isDone;
			// Any other yielded object resumes at the next step in this stub, unlike Unity, which
			// waits, for instance, until a yielded AsyncOperation is done.
			return true;
		}

		static void StepCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done || !Ready(co, endOfFrame)) continue;
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { Finish(co); continue; }
				Advance(co);
			}
		}

		internal static void StopAllCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine co in coroutines.ToArray()) if (co.owner == (object)owner) Finish(co);
		}

		internal static void UnloadScene()
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (go.destroyed || go.transform.parent != null) continue;
				if (!go.dontDestroyOnLoad) DestroyNow(go);
			}
		}
	}
}
