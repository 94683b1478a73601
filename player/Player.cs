// The player's commands over the stand-in engine: tap, drag, pinch, where, type, wait, screen, quit.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class Player
{
	readonly TextWriter output;
	public Player(TextWriter output) { this.output = output; }

	// Starts the engine with the player's scene builders and loads the first scene.
	public void Start()
	{
		System.Reflection.Assembly.Load("Game");
		Engine.Reset();
		Engine.SceneBuilder = Scenes.Build;
		Application.LoadLevel("Loader");
		Engine.Run(Engine.FrameTime);
	}

	public bool Command(string line)
	{
		string[] parts = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		if (parts.Length == 0) return true;
		try
		{
			switch (parts[0])
			{
				case "quit": return false;
				case "wait": Engine.Run(Number(parts[1])); break;
				case "screen": Screen(); break;
				case "tap": Tap(string.Join(" ", parts.Skip(1))); break;
				case "drag":
					string[] offsets = parts[2].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
					Drag(parts[1], Number(offsets[0]), Number(offsets[1]));
					break;
				case "pinch": Pinch(parts[1], Number(parts[2])); break;
				case "where": Where(parts[1]); break;
				case "type": Type(parts[1], parts.Length > 2 ? parts[2] : ""); break;
				default: output.WriteLine("unknown command: " + parts[0]); break;
			}
		}
		catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
		{
			output.WriteLine("a number is missing or wrong in: " + line.Trim());
		}
		return true;
	}

	public void Quit() { Engine.Quit(); }

	static float Number(string s) { return float.Parse(s, System.Globalization.CultureInfo.InvariantCulture); }

	// An object by its name, or by the end of its path of names ("Energy1/BuyButton").
	static GameObject Find(string name)
	{
		return Engine.AllRoots().SelectMany(r => r.GetComponentsInChildren<Transform>())
			.Select(t => t.gameObject).LastOrDefault(g => ("/" + Path(g.transform)).EndsWith("/" + name) && g.activeInHierarchy && InView(g.transform));
	}

	// An object beyond the camera's far plane is not seen (the game hides some that way).
	static bool InView(Transform t)
	{
		Camera cam = Camera.main;
		return cam == null || t.position.z <= cam.transform.position.z + cam.farClipPlane;
	}

	static string Path(Transform t) { return t.parent == null ? t.name : Path(t.parent) + "/" + t.name; }

	// An object's place on the screen, through the camera that shows it: a room's search objects (its "Hierarchy") are seen
	// through the room's pinch camera, the rest through the main camera.
	static Vector2 Place(GameObject go)
	{
		GameObject pinch = GameObject.FindGameObjectWithTag("PinchCamera");
		Camera cam = pinch != null && go.transform.root.name == "Hierarchy" ? pinch.GetComponent<Camera>() : Camera.main;
		return cam != null ? cam.WorldToScreenPoint(go.transform.position) : Vector3.zero;
	}

	// An EZGUI control is pressed as EZGUI would; any other object gets a touch at its place on the screen.
	public void Tap(string name)
	{
		GameObject go = Find(name);
		if (go == null) { output.WriteLine("no active object " + name); return; }
		MethodInfo press;
		Component control = Control(go, "Press", out press);
		if (control != null)
		{
			try { press.Invoke(control, null); }
			catch (TargetInvocationException e) { Engine.LogException(e.InnerException); }
		}
		else
		{
			Vector2 p = Place(go);
			Input.InjectGesture(new[] { p }, new[] { p }, 0);
		}
		Engine.Run(3 * Engine.FrameTime);
	}

	// One finger from the object's place, moved by (dx, dy) pixels in half a second.
	public void Drag(string name, float dx, float dy)
	{
		GameObject go = Find(name);
		if (go == null) { output.WriteLine("no active object " + name); return; }
		Vector2 p = Place(go);
		Input.InjectGesture(new[] { p }, new[] { p + new Vector2(dx, dy) }, 15);
		Engine.Run(18 * Engine.FrameTime);
	}

	// Two fingers 100 pixels apart around the object, spread to that factor of their distance (below 1 closes them).
	public void Pinch(string name, float factor)
	{
		GameObject go = Find(name);
		if (go == null) { output.WriteLine("no active object " + name); return; }
		Vector2 p = Place(go), d = new Vector2(50, 0);
		Input.InjectGesture(new[] { p - d, p + d }, new[] { p - d * factor, p + d * factor }, 15);
		Engine.Run(18 * Engine.FrameTime);
	}

	public void Where(string name)
	{
		GameObject go = Find(name);
		output.WriteLine(go == null ? "no active object " + name : name + ": " + Place(go));
	}

	public void Type(string name, string text)
	{
		GameObject go = Find(name);
		MethodInfo type = null;
		Component field = go == null ? null : Control(go, "Type", out type);
		if (field == null) { output.WriteLine("no text field " + name); return; }
		try { type.Invoke(field, new object[] { text }); }
		catch (TargetInvocationException e) { Engine.LogException(e.InnerException); }
		Engine.Run(Engine.FrameTime);
	}

	static Component Control(GameObject go, string method, out MethodInfo m)
	{
		foreach (Component c in go.GetComponents<Component>())
		{
			m = c.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance);
			if (m != null && m.DeclaringType.Namespace != "UnityEngine") return c;
		}
		m = null;
		return null;
	}

	static string Text(GameObject go)
	{
		foreach (Component c in go.GetComponents<Component>())
		{
			PropertyInfo p = c.GetType().GetProperty("Text", BindingFlags.Public | BindingFlags.Instance);
			PropertyInfo state = c.GetType().GetProperty("StateName", BindingFlags.Public | BindingFlags.Instance);
			if (p != null && p.PropertyType == typeof(string) && p.GetIndexParameters().Length == 0)
				return (string)p.GetValue(c) + (state != null ? " (" + state.GetValue(c) + ")" : "");
			p = c.GetType().GetProperty("Value", BindingFlags.Public | BindingFlags.Instance);
			if (p != null && p.PropertyType == typeof(float)) return Mathf.RoundToInt((float)p.GetValue(c) * 100) + "%";
		}
		return null;
	}

	// What a player would see: each active object that shows text or can be pressed, indented by its parents.
	public void Screen()
	{
		foreach (GameObject root in Engine.AllRoots()) Print(root.transform, 0);
	}

	void Print(Transform t, int depth)
	{
		if (!t.gameObject.activeInHierarchy || !InView(t)) return;
		MethodInfo m, hidden;
		Component panel = Control(t.gameObject, "IsHidden", out hidden);
		if (panel != null && Control(t.gameObject, "StartTransition", out m) != null && (bool)hidden.Invoke(panel, null)) return;
		string text = Text(t.gameObject);
		bool pressable = Control(t.gameObject, "Press", out m) != null || t.GetComponent<Collider>() != null;
		bool shown = text != null || pressable;
		if (shown) output.WriteLine(new string(' ', depth * 2) + (pressable ? "[" + t.name + "]" : t.name) + (string.IsNullOrEmpty(text) ? "" : ": " + text.Replace("\n", " ")));
		foreach (Transform c in t) Print(c, shown ? depth + 1 : depth);
	}
}
