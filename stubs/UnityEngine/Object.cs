// Stand-in for UnityEngine.Object, GameObject and Sprite: objects, their components and prefab copies.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		/// <summary>
		/// Copies only the registered component types, not field values, whereas Unity clones the
		/// original together with its values.
		/// </summary>
		public static T Instantiate<T> (T original) where T : Object {
			GameObject source = (original as Component).gameObject;
			GameObject copy = new GameObject(source.name);
			foreach (Type type in source.prefab)
				copy.AddComponent(type);
			return copy.GetComponent(original.GetType()) as T;
		}

		public static void Destroy (Object obj) {
			// Only GameObjects are accepted here; Unity's Destroy can also remove a single
			// component.
			Engine.destroyed.Add((GameObject) obj);
		}
	}

	public class Sprite : Object {
	}

	public class GameObject : Object {
		List<Component> components = new List<Component>();
		internal Type[] prefab;

		public GameObject (string name) {
			this.name = name;
			transform = (Transform) AddComponent(typeof(RectTransform));
		}

		public Transform transform { get; }
		public GameObject gameObject => this;
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive (bool value) {
			// Calls neither OnEnable nor OnDisable, unlike Unity.
			activeSelf = value;
		}

		public T GetComponent<T> () where T : Component => (T) GetComponent(typeof(T));

		internal Component GetComponent (Type type) => components.Find(type.IsInstanceOfType);

		public T AddComponent<T> () where T : Component => (T) AddComponent(typeof(T));

		// As the scene designer wired it: each unset GameObject or Component field gets a child named after it; then Awake.
		internal Component AddComponent (Type type) {
			Component component = (Component) Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance)) {
				if (field.GetValue(component) != null || (field.FieldType != typeof(GameObject) && !field.FieldType.IsSubclassOf(typeof(Component))))
					continue;
				GameObject child = new GameObject(field.Name);
				child.transform.SetParent(transform);
				field.SetValue(component, field.FieldType == typeof(GameObject) ? child : child.GetComponent(field.FieldType) ?? child.AddComponent(field.FieldType));
			}
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour != null) {
				Engine.behaviours.Add(behaviour);
				behaviour.Call("Awake");
			}
			return component;
		}
	}
}
