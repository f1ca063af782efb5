// Stand-in for UnityEngine.PlayerPrefs: kept in PlayerPrefs.txt in the working directory, one key and value a line.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public static class PlayerPrefs {
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, string> prefs;

		static Dictionary<string, string> Prefs => prefs ??= File.Exists(file)
			? File.ReadAllLines(file).Select(line => line.Split('=', 2)).ToDictionary(pair => pair[0], pair => pair[1])
			: new Dictionary<string, string>();

		public static int GetInt (string key, int defaultValue = 0) => HasKey(key) ? int.Parse(Prefs[key]) : defaultValue;

		/// <summary>
		/// A missing key throws here; Unity's GetFloat returns 0.
		/// </summary>
		public static float GetFloat (string key) => float.Parse(Prefs[key], CultureInfo.InvariantCulture);

		public static string GetString (string key) => Prefs.GetValueOrDefault(key, "");

		public static void SetInt (string key, int value) {
			Prefs[key] = value.ToString();
		}

		public static void SetFloat (string key, float value) {
			Prefs[key] = value.ToString(CultureInfo.InvariantCulture);
		}

		public static void SetString (string key, string value) {
			Prefs[key] = value;
		}

		public static bool HasKey (string key) => Prefs.ContainsKey(key);

		public static void Save () {
			File.WriteAllLines(file, Prefs.Select(pair => pair.Key + "=" + pair.Value));
		}
	}
}
