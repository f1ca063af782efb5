// Stand-in for the Unity player loop: the entry that plays one frame, and the messages the player sends.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Engine {
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<GameObject> destroyed = new List<GameObject>();
		internal static List<Action> nextFrame = new List<Action>();
		internal static int frameCount;

		// Start for what has not started, in the order added; Update where active; coroutines; then Destroy.
		public static void Frame (float deltaTime) {
			frameCount++;
			Time.deltaTime = deltaTime;
			Action[] calls = nextFrame.ToArray();
			nextFrame.Clear();
			foreach (Action call in calls)
				call();
			MonoBehaviour[] now = behaviours.ToArray();
			foreach (MonoBehaviour b in now) {
				if (!b.started) {
					b.started = true;
					b.Call("Start");
				}
			}
			foreach (MonoBehaviour b in now) {
				if (b.enabled && b.gameObject.activeInHierarchy)
					b.RunUpdate();
			}
			foreach (MonoBehaviour b in now)
				b.RunCoroutines();
			foreach (GameObject gone in destroyed) {
				behaviours.RemoveAll(b => Within(b.transform, gone.transform));
				gone.transform.SetParent(null);
			}
			destroyed.Clear();
		}

		public static void Send (string message) {
			foreach (MonoBehaviour b in behaviours.ToArray())
				b.Call(message);
		}

		static bool Within (Transform t, Transform root) => t != null && (t == root || Within(t.parent, root));
	}
}
