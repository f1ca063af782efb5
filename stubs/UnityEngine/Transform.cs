// Stand-in for UnityEngine.Transform and RectTransform: every GameObject's transform is a RectTransform.
using System.Collections.Generic;

namespace UnityEngine {
	public class Transform : Component {
		List<Transform> children = new List<Transform>();
		Vector3 eulerAngles;
		public Vector3 position;

		public Transform parent { get; private set; }
		public int childCount => children.Count;

		public void SetParent (Transform p) {
			parent?.children.Remove(this);
			parent = p;
			p?.children.Add(this);
		}

		public void Rotate (Vector3 eulers) {
			eulerAngles = new Vector3(eulerAngles.x + eulers.x, eulerAngles.y + eulers.y, eulerAngles.z + eulers.z);
		}
	}

	public class RectTransform : Transform {
		public Vector2 sizeDelta = new Vector2(100, 100);

		/// <summary>
		/// Unlike Unity's rect, which also depends on anchors, this takes only sizeDelta.
		/// </summary>
		public Rect rect => new Rect(sizeDelta.x, sizeDelta.y);
	}
}
