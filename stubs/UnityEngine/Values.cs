// Stand-in for Unity's value types: Vector2, Vector3, Rect and Color.
namespace UnityEngine {
	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator * (Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
	}

	/// <summary>
	/// Unlike Unity's Rect, this has no x or y position and no public constructor.
	/// </summary>
	public struct Rect {
		public float width, height;

		internal Rect (float width, float height) {
			this.width = width;
			this.height = height;
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}
}
