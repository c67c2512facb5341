// Stand-in for the Unity player loop: object registry, messages, frames, coroutines and Time (simulated).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction { internal readonly float mSeconds; public WaitForSeconds(float seconds) { mSeconds = seconds; } }
	public class WaitForSecondsRealtime : CustomYieldInstruction
	{
		readonly float mUntil;
		public WaitForSecondsRealtime(float time) { mUntil = Time.realtimeSinceStartup + time; }
		public override bool keepWaiting { get { return Time.realtimeSinceStartup < mUntil; } }
	}
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour mOwner;
		internal IEnumerator mRoutine;
		internal readonly Stack<IEnumerator> mStack = new Stack<IEnumerator>();
		internal object mWait;
		internal float mResumeTime;
		internal int mFrame;
		internal bool mDone;
	}

	public static class Time
	{
		public static float time, deltaTime, unscaledTime, unscaledDeltaTime, realtimeSinceStartup, timeSinceLevelLoad;
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1f;
		public static int frameCount;
	}

	/// <summary>The player loop. The start registers scenes and prefabs here and runs frames.</summary>
	public static class Engine
	{
		/// <summary>Simulated length of one frame in seconds (unscaled).</summary>
		public const float FrameTime = 0.02f;
		public static bool QuitRequested;
		public static event Action EndOfFrame;

		/// <summary>Runs answer at the end of the first frame at least seconds later, as an SDK's native callback arrives.</summary>
		internal static void Later(Action answer, float seconds = 0f)
		{
			float at = Time.realtimeSinceStartup + seconds;
			Action once = null;
			once = () => { if (Time.realtimeSinceStartup < at) return; EndOfFrame -= once; answer(); };
			EndOfFrame += once;
		}

		internal static readonly List<GameObject> Objects = new List<GameObject>();
		internal static readonly List<Collider> Colliders = new List<Collider>();
		static readonly List<MonoBehaviour> sBehaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> sCoroutines = new List<Coroutine>();
		static readonly List<(Object obj, float time)> sDestroyQueue = new List<(Object, float)>();
		static readonly Dictionary<string, Action> sScenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, Func<GameObject>> sPrefabs = new Dictionary<string, Func<GameObject>>();
		static readonly Dictionary<string, GameObject> sPrefabCache = new Dictionary<string, GameObject>();
		static readonly Dictionary<(Type, string), MethodInfo> sMethods = new Dictionary<(Type, string), MethodInfo>();
		static (string name, AsyncOperation op)? sPendingLoad;
		static int sSuspend;
		static float sFixedAccumulator;

		internal static bool BuildingAsset;
		internal static string ActiveScene = string.Empty;

		public static void RegisterScene(string name, Action build) { sScenes[name] = build; }
		public static void RegisterPrefab(string name, Func<GameObject> build) { sPrefabs[name] = build; }
		public static IEnumerable<GameObject> Roots { get { return Objects.Where(g => g.transform.parent == null).ToArray(); } }

		internal static GameObject LoadPrefab(string name)
		{
			GameObject go;
			if (sPrefabCache.TryGetValue(name, out go) && go) return go;
			Func<GameObject> build;
			if (!sPrefabs.TryGetValue(name, out build)) return null;
			bool was = BuildingAsset;
			BuildingAsset = true;
			try { go = build(); } finally { BuildingAsset = was; }
			go.name = name;
			sPrefabCache[name] = go;
			return go;
		}

		internal static void Register(GameObject go) { if (!go.mAsset) Objects.Add(go); }
		internal static void Register(Component c)
		{
			var mb = c as MonoBehaviour;
			if (mb != null && !c.gameObject.mAsset) sBehaviours.Add(mb);
			if (c is Collider && !c.gameObject.mAsset) Colliders.Add((Collider)c);
		}

		// ---- messages ----
		internal static MethodInfo FindMethod(Type type, string name)
		{
			MethodInfo m;
			if (sMethods.TryGetValue((type, name), out m)) return m;
			for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethod);
			sMethods[(type, name)] = m;
			return m;
		}

		public static void Send(Object target, string message, object arg = null)
		{
			var m = FindMethod(target.GetType(), message);
			if (m == null) return;
			try
			{
				var routine = m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg }) as IEnumerator;
				if (routine != null && target is MonoBehaviour) StartCoroutine((MonoBehaviour)target, routine);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
		}

		/// <summary>Brings each behaviour under go in line with its active and enabled state: Awake, OnEnable, OnDisable.</summary>
		internal static void Refresh(GameObject go)
		{
			if (sSuspend > 0 || go.mAsset) return;
			foreach (var c in go.mComponents.ToArray())
			{
				var mb = c as MonoBehaviour;
				if (mb == null || mb.mDestroyed) continue;
				bool active = go.activeInHierarchy;
				if (active && !mb.mAwoken) { mb.mAwoken = true; Send(mb, "Awake"); }
				bool on = active && mb.enabled && !mb.mDestroyed;
				if (on && !mb.mOn) { mb.mOn = true; Send(mb, "OnEnable"); }
				else if (!on && mb.mOn) { mb.mOn = false; Send(mb, "OnDisable"); }
				if (!active) StopCoroutines(mb, x => true);
			}
			foreach (var child in go.transform.mChildren.ToArray()) Refresh(child.gameObject);
		}

		// ---- creation and destruction ----
		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation, Transform parent)
		{
			var srcGo = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object>();
			bool was = BuildingAsset;
			BuildingAsset = false;
			sSuspend++;
			GameObject clone;
			try
			{
				clone = CloneTree(srcGo, map);
				foreach (var pair in map.ToArray()) if (pair.Value is Component) Remap(pair.Value, map);
				clone.name = srcGo.name + "(Clone)";
				if (parent != null) clone.transform.SetParent(parent, false);
				if (position.HasValue) clone.transform.position = position.Value;
				if (rotation.HasValue) clone.transform.rotation = rotation.Value;
			}
			finally { sSuspend--; BuildingAsset = was; }
			Refresh(clone);
			return original is GameObject ? clone : (Object)map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
		{
			var dst = new GameObject(src.name);
			map[src] = dst;
			map[src.transform] = dst.transform;
			dst.layer = src.layer;
			dst.tag = src.tag;
			dst.mActiveSelf = src.mActiveSelf;
			dst.transform.localPosition = src.transform.localPosition;
			dst.transform.localRotation = src.transform.localRotation;
			dst.transform.localScale = src.transform.localScale;
			foreach (var c in src.mComponents)
			{
				if (c is Transform || c.mDestroyed) continue;
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (Serialized(f, t)) f.SetValue(copy, CopyValue(f.GetValue(c)));
				dst.Attach(copy);
				Register(copy);
				map[c] = copy;
			}
			foreach (var child in src.transform.mChildren)
				CloneTree(child.gameObject, map).transform.SetParent(dst.transform, false);
			return dst;
		}

		/// <summary>What Unity's serialization copies: all the state of an engine component (a stand-in not a script);
		/// of a script, its public or [SerializeField] fields of serializable types.</summary>
		static bool Serialized(FieldInfo f, Type declaring)
		{
			if (declaring.Assembly == typeof(Component).Assembly && !typeof(MonoBehaviour).IsAssignableFrom(declaring)) return true;
			if (declaring == typeof(MonoBehaviour)) return false;
			return (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsNotSerialized && !f.IsInitOnly && Serializable(f.FieldType);
		}

		static bool Serializable(Type t)
		{
			if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
			if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]);
			return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
				|| (t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t));
		}

		/// <summary>Arrays and lists as new containers, [Serializable] class values as copies of their own; Object references as they are (remapped after).</summary>
		static object CopyValue(object v)
		{
			if (v is Array a)
			{
				var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i)), i);
				return copy;
			}
			if (v is IList l && v.GetType().IsGenericType)
			{
				var copy = (IList)Activator.CreateInstance(v.GetType());
				foreach (var e in l) copy.Add(CopyValue(e));
				return copy;
			}
			if (v == null || v is Object || v is string || v is Delegate || v.GetType().IsValueType || !v.GetType().IsDefined(typeof(SerializableAttribute), false)) return v;
			return sMemberwiseClone.Invoke(v, null);
		}

		static readonly MethodInfo sMemberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		static void Remap(object target, Dictionary<object, object> map)
		{
			for (var t = target.GetType(); t != null && t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					var v = f.GetValue(target);
					if (v == null || f.IsInitOnly) continue;
					object mapped;
					if (v is Object && map.TryGetValue(v, out mapped)) f.SetValue(target, mapped);
					else if (v is Array && typeof(Object).IsAssignableFrom(v.GetType().GetElementType()))
					{
						var a = (Array)((Array)v).Clone();
						for (int i = 0; i < a.Length; i++)
							if (a.GetValue(i) != null && map.TryGetValue(a.GetValue(i), out mapped)) a.SetValue(mapped, i);
						f.SetValue(target, a);
					}
					else if (v is IList && v.GetType().IsGenericType && typeof(Object).IsAssignableFrom(v.GetType().GetGenericArguments()[0]))
					{
						var l = (IList)Activator.CreateInstance(v.GetType());
						foreach (var e in (IList)v) l.Add(e != null && map.TryGetValue(e, out mapped) ? mapped : e);
						f.SetValue(target, l);
					}
				}
		}

		internal static void Destroy(Object obj, float t)
		{
			if (obj) sDestroyQueue.Add((obj, Time.time + t));
		}

		internal static void DestroyNow(Object obj)
		{
			if (!obj) return;
			var go = obj as GameObject;
			if (go == null)
			{
				var c = (Component)obj;
				if (c is Transform) { DestroyNow(c.gameObject); return; }
				Kill(c);
				c.gameObject.mComponents.Remove(c);
				return;
			}
			foreach (var child in go.transform.mChildren.ToArray()) DestroyNow(child.gameObject);
			foreach (var c in go.mComponents.ToArray()) Kill(c);
			go.mDestroyed = true;
			if (go.transform.parent != null) go.transform.parent.mChildren.Remove(go.transform);
			Objects.Remove(go);
		}

		static void Kill(Component c)
		{
			var mb = c as MonoBehaviour;
			if (mb != null)
			{
				if (mb.mOn) { mb.mOn = false; Send(mb, "OnDisable"); }
				if (mb.mAwoken) Send(mb, "OnDestroy");
				StopCoroutines(mb, x => true);
				sBehaviours.Remove(mb);
			}
			if (c is Collider) Colliders.Remove((Collider)c);
			c.mDestroyed = true;
		}

		internal static IEnumerable<Object> FindObjects(Type type)
		{
			if (type == typeof(GameObject)) return Objects.Where(g => g.activeInHierarchy).Cast<Object>();
			return Objects.SelectMany(g => g.mComponents)
				.Where(c => !c.mDestroyed && type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy).Cast<Object>();
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine { mOwner = owner, mRoutine = routine };
			co.mStack.Push(routine);
			sCoroutines.Add(co);
			Step(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (var co in sCoroutines.Where(c => c.mOwner == (object)owner && which(c)).ToArray())
			{
				co.mDone = true;
				sCoroutines.Remove(co);
			}
		}

		static void Step(Coroutine co)
		{
			co.mFrame = Time.frameCount;
			co.mWait = null;
			while (!co.mDone)
			{
				var top = co.mStack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); more = false; co.mStack.Clear(); }
				if (!more)
				{
					if (co.mStack.Count > 0) co.mStack.Pop();
					if (co.mStack.Count == 0) { co.mDone = true; sCoroutines.Remove(co); return; }
					continue;
				}
				var y = top.Current;
				if (y is IEnumerator) { co.mStack.Push((IEnumerator)y); continue; }
				co.mWait = y;
				var w = y as WaitForSeconds;
				if (w != null) co.mResumeTime = Time.time + w.mSeconds;
				return;
			}
		}

		static bool Ready(Coroutine co)
		{
			if (co.mWait is Coroutine) return ((Coroutine)co.mWait).mDone;
			if (co.mWait is AsyncOperation) return ((AsyncOperation)co.mWait).isDone;
			if (co.mWait is WaitForSeconds) return Time.time >= co.mResumeTime;
			return co.mFrame < Time.frameCount;
		}

		// ---- scenes ----
		internal static AsyncOperation LoadScene(string name)
		{
			if (!sScenes.ContainsKey(name))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
				return null;
			}
			var op = new AsyncOperation { progress = 0.9f };
			sPendingLoad = (name, op);
			return op;
		}

		static void DoLoad(string name, AsyncOperation op)
		{
			foreach (var root in Roots) if (!root.mKeep) DestroyNow(root);
			ActiveScene = name;
			Time.timeSinceLevelLoad = 0f;
			var before = new HashSet<GameObject>(Objects);
			sSuspend++;
			try { sScenes[name](); } finally { sSuspend--; }
			foreach (var root in Roots) if (!before.Contains(root)) Refresh(root);
			op.progress = 1f;
			op.isDone = true;
			SceneManagement.SceneManager.RaiseSceneLoaded();
		}

		// ---- frames ----
		public static void Frame()
		{
			Time.frameCount++;
			Time.unscaledDeltaTime = FrameTime;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.unscaledTime += FrameTime;
			Time.realtimeSinceStartup += FrameTime;
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			Input.BeginFrame();

			foreach (var mb in sBehaviours.ToArray())
				if (mb.mOn && !mb.mStarted && !mb.mDestroyed) { mb.mStarted = true; Send(mb, "Start"); }

			sFixedAccumulator += Time.deltaTime;
			while (Time.fixedDeltaTime > 0f && sFixedAccumulator >= Time.fixedDeltaTime)
			{
				sFixedAccumulator -= Time.fixedDeltaTime;
				Each("FixedUpdate");
			}
			Each("Update");

			foreach (var co in sCoroutines.ToArray())
				if (!co.mDone && Ready(co)) Step(co);

			Each("LateUpdate");

			foreach (var d in sDestroyQueue.ToArray())
				if (d.time <= Time.time) { sDestroyQueue.Remove(d); DestroyNow(d.obj); }

			if (sPendingLoad.HasValue)
			{
				var load = sPendingLoad.Value;
				sPendingLoad = null;
				DoLoad(load.name, load.op);
			}
			if (EndOfFrame != null) EndOfFrame();
		}

		static void Each(string message)
		{
			foreach (var mb in sBehaviours.ToArray())
				if (mb.mOn && mb.mStarted && !mb.mDestroyed && FindMethod(mb.GetType(), message) != null) Send(mb, message);
		}

		/// <summary>Runs frames for the given simulated (unscaled) seconds.</summary>
		public static void Run(float seconds)
		{
			for (float t = 0f; t < seconds - 1e-4f && !QuitRequested; t += FrameTime) Frame();
		}

		/// <summary>Sends OnApplicationPause(paused) to every active behaviour.</summary>
		public static void Pause(bool paused)
		{
			foreach (var mb in sBehaviours.ToArray()) if (mb.mOn) Send(mb, "OnApplicationPause", paused);
		}
	}
}
