// Stand-in for the engine: the frame loop that the host calls, time, input and the log.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time;
		public static float deltaTime = 0.02f;
	}

	public static class Debug
	{
		public static void Log (object message) { System.Console.WriteLine(message); }
	}

	// Answers what the host set for the frame.
	public static class Input
	{
		static Dictionary<string, bool> buttons = new Dictionary<string, bool>(), lastFrame = new Dictionary<string, bool>();
		static Dictionary<string, float> axes = new Dictionary<string, float>();

		public static bool GetButton (string buttonName) { bool down; return buttons.TryGetValue(buttonName, out down) && down; }
		public static bool GetButtonUp (string buttonName) { bool down; return lastFrame.TryGetValue(buttonName, out down) && down && !GetButton(buttonName); }
		public static float GetAxis (string axisName) { float value; axes.TryGetValue(axisName, out value); return value; }

		public static void SetButton (string buttonName, bool down) { buttons[buttonName] = down; }
		public static void SetAxis (string axisName, float value) { axes[axisName] = value; }

		internal static void EndFrame () { lastFrame = new Dictionary<string, bool>(buttons); }
		internal static void Reset () { buttons.Clear(); lastFrame.Clear(); axes.Clear(); }
	}

	// The host's part of the engine: one call runs one frame of every live object.
	public static class Engine
	{
		// The project's script execution order: scripts of these types run first, in this order; the rest in creation order.
		public static System.Type[] executionOrder = new System.Type[0];

		// Start for each new enabled script, then FixedUpdate, the engine's own step, Update and LateUpdate,
		// then the destroys that are due; time moves on by deltaTime.
		public static void Frame ()
		{
			foreach (MonoBehaviour b in Scripts())
				if (!b.started && Runs(b)) {
					b.started = true;
					b.Call("Start", null);
				}
			Call("FixedUpdate");
			foreach (GameObject go in GameObject.all.ToArray())
				foreach (Component c in go.components.ToArray())
					if (go.activeInHierarchy && !(c is Behaviour && !((Behaviour)c).enabled)) c.Step(Time.deltaTime);
			Call("Update");
			Call("LateUpdate");
			Object.DestroyDue(false);
			Input.EndFrame();
			Time.time += Time.deltaTime;
		}

		// Empties the scene, the input and the clock.
		public static void Reset ()
		{
			Object.DestroyDue(true);
			foreach (GameObject go in GameObject.all.ToArray()) go.DestroyNow();
			Physics.Reset();
			Input.Reset();
			Time.time = 0;
		}

		static List<MonoBehaviour> Scripts ()
		{
			var scripts = new List<MonoBehaviour>();
			foreach (GameObject go in GameObject.all.ToArray())
				foreach (Component c in go.components)
					if (c is MonoBehaviour) scripts.Add((MonoBehaviour)c);
			// As uint, an unlisted type's -1 sorts after every listed one; OrderBy keeps creation order among equals.
			return scripts.OrderBy(b => (uint)System.Array.IndexOf(executionOrder, b.GetType())).ToList();
		}

		static bool Runs (MonoBehaviour b) { return b && b.enabled && b.gameObject.activeInHierarchy; }

		static void Call (string methodName)
		{
			foreach (MonoBehaviour b in Scripts())
				if (b.started && Runs(b)) b.Call(methodName, null);
		}
	}
}
