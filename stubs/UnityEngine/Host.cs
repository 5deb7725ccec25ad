// Stand-in for the Unity 4 engine (UnityEngine), which is not rebuilt here: time, input, screen,
// levels and the log, and the host part (the class Host) that the example and the tests call
// where Unity's editor and player would act: it runs the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime => 0.02f;
		public static float fixedDeltaTime => 0.02f;
		public static float time => (float)Host.Now;
	}

	public static class Input
	{
		/// <summary>True in the frame after the host pressed that button, and in no other.</summary>
		public static bool GetButtonDown(string buttonName) => Host.Down.Contains(buttonName);
	}

	public static class Screen
	{
		public static bool showCursor = true;
		public static bool lockCursor;
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";

		/// <summary>Empties the scene at the end of this frame and builds that level.</summary>
		public static void LoadLevel(string name)
		{
			if (Host.Levels.ContainsKey(name))
			{
				Host.PendingLevel = name;
			}
			else
			{
				Debug.LogError("Level '" + name + "' is not registered.");
			}
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Host.Write(message?.ToString());
		public static void LogError(object message) => Host.Write("error: " + message);
	}

	/// <summary>
	/// Host part: what Unity's editor and player would do. It runs frames, presses buttons, marks
	/// prefabs and registers levels, and keeps every line written.
	/// </summary>
	public static class Host
	{
		/// <summary>Every object made and not yet destroyed, prefabs included, oldest first.</summary>
		internal static readonly List<GameObject> Objects = new List<GameObject>();
		internal static readonly Dictionary<string, Action> Levels = new Dictionary<string, Action>();
		internal static string PendingLevel;
		internal static HashSet<string> Down = new HashSet<string>();
		static HashSet<string> pressed = new HashSet<string>();
		static int frame;
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<Delayed> invokes = new List<Delayed>();
		static readonly List<(Object target, double due)> destroys = new List<(Object, double)>();
		static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();

		/// <summary>Every line written by the log and the sounds since the last Reset.</summary>
		public static readonly List<string> Lines = new List<string>();

		/// <summary>Game time: 0.02 s a frame.</summary>
		internal static double Now => frame * 0.02;

		/// <summary>Whether game time has reached that moment, allowing for rounding.</summary>
		internal static bool Reached(double time) => time <= Now + 1e-6;

		class Routine
		{
			public MonoBehaviour Owner;
			public IEnumerator Body;
			public int Frame;
			public double Due;
		}

		class Delayed
		{
			public MonoBehaviour Owner;
			public string Method;
			public double Due;
			public float Rate;
		}

		/// <summary>Runs one frame.</summary>
		public static void RunFrame()
		{
			frame++;
			Down = pressed;
			pressed = new HashSet<string>();
			Physics.TrackControllers();
			Each(b => true, Wake);
			Each(b => b.enabled && b.awake && !b.started, Begin);
			Each(b => b.enabled, b => Send(b, "FixedUpdate"));
			Physics.Step();
			Each(b => b.enabled, b => Send(b, "Update"));
			foreach (Delayed call in invokes.ToArray())
			{
				RunInvoke(call);
			}
			foreach (Routine routine in routines.ToArray())
			{
				if (routine.Owner.destroyed || routine.Frame < frame && Reached(routine.Due) && routine.Owner.gameObject.activeInHierarchy)
				{
					Step(routine);
				}
			}
			foreach ((Object target, double due) entry in destroys.ToArray())
			{
				if (Reached(entry.due))
				{
					destroys.Remove(entry);
					DestroyNow(entry.target);
				}
			}
			if (PendingLevel != null)
			{
				string level = PendingLevel;
				PendingLevel = null;
				foreach (GameObject o in Objects.Where(o => !o.prefab && o.transform.parent == null).ToArray())
				{
					DestroyNow(o);
				}
				Application.loadedLevelName = level;
				Levels[level]();
			}
		}

		/// <summary>Runs frames for the given span of game time.</summary>
		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds / Time.deltaTime); i > 0; i--)
			{
				RunFrame();
			}
		}

		/// <summary>Empties the scene, prefabs and levels included, and resets time and input.</summary>
		public static void Reset()
		{
			foreach (GameObject o in Objects.ToArray())
			{
				o.destroyed = true;
				o.components.ForEach(part => part.destroyed = true);
			}
			Objects.Clear();
			routines.Clear();
			invokes.Clear();
			destroys.Clear();
			Levels.Clear();
			Lines.Clear();
			PendingLevel = null;
			Application.loadedLevelName = "";
			Down.Clear();
			pressed.Clear();
			Screen.showCursor = true;
			Screen.lockCursor = false;
			Physics.Reset();
			Random.Generator = new System.Random(0);
			frame = 0;
		}

		/// <summary>Presses a button: GetButtonDown sees it in the next frame.</summary>
		public static void Press(string button) => pressed.Add(button);

		/// <summary>Keeps the object out of the scene: only its copies live.</summary>
		public static void MarkPrefab(GameObject original) => original.prefab = true;

		/// <summary>Registers the code that builds a level, for Application.LoadLevel.</summary>
		public static void RegisterLevel(string name, Action build) => Levels[name] = build;

		internal static void Write(string line)
		{
			Lines.Add(line);
			Console.WriteLine(line);
		}

		// Runs an action on the behaviours of the active objects that were there when it began.
		static void Each(Func<MonoBehaviour, bool> which, Action<MonoBehaviour> action)
		{
			foreach (GameObject o in Objects.ToArray())
			{
				foreach (Component part in o.components.ToArray())
				{
					if (part is MonoBehaviour b && !b.destroyed && o.activeInHierarchy && which(b))
					{
						action(b);
					}
				}
			}
		}

		internal static void Wake(MonoBehaviour b)
		{
			if (!b.awake)
			{
				b.awake = true;
				Call(b, "Awake", null);
			}
		}

		static void Begin(MonoBehaviour b)
		{
			b.started = true;
			Call(b, "Start", null);
		}

		// A behaviour made during this frame gets Awake and Start before its first update.
		static void Send(MonoBehaviour b, string message)
		{
			Wake(b);
			if (!b.started)
			{
				Begin(b);
			}
			if (!b.destroyed)
			{
				Call(b, message, null);
			}
		}

		/// <summary>
		/// Calls the behaviour's own method of that name, with the value where it takes one; an
		/// IEnumerator it returns runs as a coroutine. An exception is written out as an error.
		/// </summary>
		internal static void Call(MonoBehaviour b, string methodName, object value, bool noParameters = false)
		{
			var key = (b.GetType(), methodName, noParameters);
			if (!methods.TryGetValue(key, out MethodInfo method))
			{
				method = methods[key] = b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length <= (noParameters ? 0 : 1));
			}
			if (method == null)
			{
				return;
			}
			try
			{
				object result = method.Invoke(b, method.GetParameters().Length == 0 ? null : new[] { value });
				if (result is IEnumerator routine)
				{
					b.StartCoroutine(routine);
				}
			}
			catch (Exception e)
			{
				Report(e is TargetInvocationException thrown ? thrown.InnerException : e);
			}
		}

		static void Report(Exception e) => Debug.LogError(e.GetType().Name + ": " + e.Message);

		internal static void StartRoutine(MonoBehaviour owner, IEnumerator body)
		{
			var routine = new Routine { Owner = owner, Body = body };
			routines.Add(routine);
			Step(routine);
		}

		static void Step(Routine routine)
		{
			bool more;
			try
			{
				more = !routine.Owner.destroyed && routine.Body.MoveNext();
			}
			catch (Exception e)
			{
				Report(e);
				more = false;
			}
			if (!more)
			{
				routines.Remove(routine);
				return;
			}
			routine.Frame = frame;
			routine.Due = Now + (routine.Body.Current is WaitForSeconds wait ? wait.Seconds : 0);
		}

		internal static void Schedule(MonoBehaviour owner, string method, float delay, float rate)
		{
			invokes.Add(new Delayed { Owner = owner, Method = method, Due = Now + delay, Rate = rate });
		}

		static void RunInvoke(Delayed call)
		{
			if (call.Owner.destroyed)
			{
				invokes.Remove(call);
				return;
			}
			if (!Reached(call.Due) || !call.Owner.enabled || !call.Owner.gameObject.activeInHierarchy)
			{
				return;
			}
			if (call.Rate < 0)
			{
				invokes.Remove(call);
			}
			else
			{
				call.Due += call.Rate;
			}
			Call(call.Owner, call.Method, null, true);
		}

		internal static void ScheduleDestroy(Object target, float delay) => destroys.Add((target, Now + delay));

		static void DestroyNow(Object target)
		{
			if (target.destroyed)
			{
				return;
			}
			if (target is GameObject o)
			{
				foreach (Transform child in o.transform)
				{
					DestroyNow(child.gameObject);
				}
				foreach (Component part in o.components)
				{
					part.destroyed = true;
				}
				o.transform.AttachTo(null);
				Objects.Remove(o);
				o.destroyed = true;
			}
			else if (target is Component part && !(part is Transform))
			{
				part.gameObject.components.Remove(part);
				part.destroyed = true;
			}
		}
	}
}
