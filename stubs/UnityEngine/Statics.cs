// Stand-in for Unity's static services: Time, Random, Mathf, Application, Input, Debug, Screen and WaitForSeconds.
using System;

namespace UnityEngine {
	public static class Time {
		public static float deltaTime { get; internal set; }
	}

	public static class Random {
		static System.Random random = new System.Random();

		public static int Range (int min, int max) => random.Next(min, max);

		public static float Range (float min, float max) => min + (float) random.NextDouble() * (max - min);
	}

	public static class Mathf {
		public static float Abs (float f) => Math.Abs(f);
	}

	public static class Application {
		// No browser here: the address is printed.
		public static void OpenURL (string url) {
			Console.WriteLine(url);
		}

		public static void Quit () {
			Engine.Send("OnApplicationQuit");
			Environment.Exit(0);
		}
	}

	public static class Input {
		// No mouse here.
		public static bool GetMouseButtonDown (int button) => false;
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine(message);
		}
	}

	public static class Screen {
		/// <summary>
		/// This stub always gives 800, unlike Unity, which gives the real screen height.
		/// </summary>
		public static int height => 800;
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}
}
