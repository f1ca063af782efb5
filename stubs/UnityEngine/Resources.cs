// Stand-in for UnityEngine.Resources: the prefabs the scene registers, and a blank placeholder sprite for missing art.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Resources {
		static Dictionary<string, Object> assets = new Dictionary<string, Object>();

		// A prefab: a GameObject outside the scene whose copies carry these components.
		public static void Register (string path, params Type[] components) {
			assets[path] = new GameObject(path) { prefab = components }.transform;
		}

		public static T Load<T> (string path) where T : Object {
			if (!assets.ContainsKey(path) && typeof(T) == typeof(Sprite))
				assets[path] = new Sprite { name = path };
			return assets.GetValueOrDefault(path) as T;
		}
	}
}
