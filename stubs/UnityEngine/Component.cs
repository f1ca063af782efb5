// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour, with coroutines as Unity runs them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T> () where T : Component => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component {
		/// <summary>
		/// A plain field here, so changing it calls neither OnEnable nor OnDisable, which Unity
		/// does.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		const BindingFlags methods = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

		class Routine {
			public string name;
			public IEnumerator steps;
			public float wait;
			public int frame;
		}

		List<Routine> routines = new List<Routine>();
		internal bool started;
		Action update;

		internal void Call (string method) {
			GetType().GetMethod(method, methods, Type.EmptyTypes)?.Invoke(this, null);
		}

		internal void RunUpdate () {
			if (update == null)
				update = (Action) GetType().GetMethod("Update", methods, Type.EmptyTypes)?.CreateDelegate(typeof(Action), this) ?? delegate { };
			update();
		}

		/// <summary>
		/// Returns void here, where Unity's StartCoroutine returns a Coroutine.
		/// </summary>
		public void StartCoroutine (string methodName) {
			StartCoroutine(methodName, null);
		}

		public void StartCoroutine (string methodName, object value) {
			MethodInfo method = GetType().GetMethod(methodName, methods);
			Run(methodName, (IEnumerator) method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value }));
		}

		public void StartCoroutine (IEnumerator routine) {
			Run(null, routine);
		}

		public void StopCoroutine (string methodName) {
			routines.RemoveAll(r => r.name == methodName);
		}

		// A coroutine runs to its first yield at once, then from the next frame on.
		void Run (string name, IEnumerator steps) {
			Routine routine = new Routine { name = name, steps = steps, frame = Engine.frameCount };
			if (Step(routine))
				routines.Add(routine);
		}

		static bool Step (Routine routine) {
			if (!routine.steps.MoveNext())
				return false;
			WaitForSeconds wait = routine.steps.Current as WaitForSeconds;
			routine.wait = wait == null ? 0 : wait.seconds;
			return true;
		}

		/// <summary>
		/// Runs whether or not the GameObject is active; Unity stops a behaviour's coroutines when
		/// its GameObject is deactivated.
		/// </summary>
		internal void RunCoroutines () {
			foreach (Routine routine in routines.ToArray()) {
				if (routine.frame == Engine.frameCount || (routine.wait -= Time.deltaTime) > 0 || !routines.Contains(routine))
					continue;
				if (!Step(routine))
					routines.Remove(routine);
			}
		}
	}
}
