// Stand-ins for UnityEngine's Time, Application, Screen, Input, Debug, Random, SystemInfo and Social.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		/// <summary>
		/// This is the unsmoothed deltaTime, unlike Unity, which averages it over recent frames.
		/// </summary>
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static int frameCount { get; private set; }
		public static float timeScale = 1f;
		internal static void Advance(float dt)
		{
			deltaTime = dt * timeScale;
			time += deltaTime;
			frameCount++;
		}
		internal static void Reset() { time = 0; deltaTime = 0; frameCount = 0; timeScale = 1; }
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }
	public enum SystemLanguage { English, Russian, German, French, Spanish, Unknown }

	public static class Application
	{
		public static string loadedLevelName = "";
		public static int loadedLevel = -1;
		public static bool isPlaying { get { return true; } }
		/// <summary>
		/// This is fixed at English here, while Unity reports the device's language.
		/// </summary>
		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
		public static RuntimePlatform platform
		{
			get { return Environment.GetEnvironmentVariable("FC_DEVICE_TYPE") == "5" ? RuntimePlatform.Android : RuntimePlatform.IPhonePlayer; }
		}
		public static void LoadLevel(string name) { Engine.LoadLevel(name); }
		public static void LoadLevel(int index) { Engine.LoadLevel(Engine.Levels[index]); }
		/// <summary>
		/// The URL is only logged and nothing is opened, unlike Unity, which hands it to the
		/// system.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("[device] would open " + url); }
	}

	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = 3 }
	public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }

	public static class Screen
	{
		static bool ipad { get { return Environment.GetEnvironmentVariable("FC_DEVICE_TYPE") == "2"; } }
		public static int width { get { return ipad ? 1024 : 480; } }
		public static int height { get { return ipad ? 768 : 320; } }
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	// Touches are injected by the host and seen by the game one frame each.
	public static class Input
	{
		internal static readonly Queue<Touch[]> touchQueue = new Queue<Touch[]>();
		static Touch[] current = new Touch[0];
		public static Touch[] touches { get { return (Touch[])current.Clone(); } }
		public static int touchCount { get { return current.Length; } }
		public static Touch GetTouch(int i) { return current[i]; }
		public static DeviceOrientation deviceOrientation = DeviceOrientation.LandscapeLeft;
		// A gesture: each finger begins at its start point, moves to its end point in that many frames (a Moved touch carries
		// its deltaPosition) and ends there in the next. One finger is a drag (a tap, with no moves), two a pinch.
		public static void InjectGesture(Vector2[] from, Vector2[] to, int moves)
		{
			for (int f = 0; f <= moves + 1; f++)
			{
				Touch[] frame = new Touch[from.Length];
				for (int i = 0; i < from.Length; i++)
				{
					Vector2 step = (to[i] - from[i]) / Math.Max(moves, 1);
					frame[i] = f == 0 ? new Touch { position = from[i], phase = TouchPhase.Began }
						: f > moves ? new Touch { position = to[i], phase = TouchPhase.Ended }
						: new Touch { position = from[i] + step * f, deltaPosition = step, phase = TouchPhase.Moved };
				}
				touchQueue.Enqueue(frame);
			}
		}
		internal static void NextFrame() { current = touchQueue.Count > 0 ? touchQueue.Dequeue() : new Touch[0]; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		/// <summary>
		/// The context object is ignored here.
		/// </summary>
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Engine.Errors.Add("" + message); Console.WriteLine("Error: " + message); }
		public static void LogException(Exception e) { Engine.LogException(e); }
	}

	public static class Random
	{
		static System.Random generator;
		static System.Random rng
		{
			get
			{
				string s = Environment.GetEnvironmentVariable("UNITY_SEED");
				if (generator == null) generator = string.IsNullOrEmpty(s) ? new System.Random() : new System.Random(int.Parse(s));
				return generator;
			}
		}
		public static float value { get { return (float)rng.NextDouble(); } }
		/// <summary>
		/// NextDouble never returns 1, so max itself never comes back here, while Unity's float
		/// Range includes max.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
		public static Vector2 insideUnitCircle
		{
			get { double a = rng.NextDouble() * 2 * Math.PI, r = Math.Sqrt(rng.NextDouble()); return new Vector2((float)(r * Math.Cos(a)), (float)(r * Math.Sin(a))); }
		}
		public static Vector3 onUnitSphere
		{
			get
			{
				double z = rng.NextDouble() * 2 - 1, a = rng.NextDouble() * 2 * Math.PI, r = Math.Sqrt(1 - z * z);
				return new Vector3((float)(r * Math.Cos(a)), (float)(r * Math.Sin(a)), (float)z);
			}
		}
	}

	public static class SystemInfo
	{
		public static string deviceModel { get { return "iPhone"; } }
	}
}
