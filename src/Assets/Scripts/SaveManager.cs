/*
 * Persists game state through PlayerPrefs. Components register save and load callbacks in their
 * Awake. Start runs the load callbacks only when the game has been launched before, then sets
 * dataLoaded. Save callbacks on pause or quit run only after that, so unloaded defaults are not
 * written over stored data. Each typed helper appends a type tag to the key, so Score saved as an
 * int is stored under Scoreint.
 */
using System.Collections.Generic;
using UnityEngine;

public class SaveManager : MonoBehaviour {
	public static bool dataLoaded = false;
	public static bool firstRun;

	void Awake () {
		int isFirstRun = PlayerPrefs.GetInt("isFirstRun", 0);

		// The flag is written as 1 at once, so only the very first launch sees the default 0.
		firstRun = 0 == isFirstRun;

		PlayerPrefs.SetInt("isFirstRun", 1);
	}

	void Start () {
		Game.black = LoadLong("Black", 0);
		if(!firstRun) {
			foreach (System.Action a in loadQueue) {
				a.Invoke();
			}
		}
		dataLoaded = true;
	}

	void Update () {

	}

	void OnApplicationPause () {
		if (dataLoaded) {
			foreach (System.Action a in saveQueue) {
				a.Invoke();
			}
		}
		// After saving, the app quits on pause unless Advert.adPause is set.
		if (Advert.adPause)
			return;
		Application.Quit();
	}

	void OnApplicationQuit () {
		if (dataLoaded) {
			foreach (System.Action a in saveQueue) {
				a.Invoke();
			}
		}
		PlayerPrefs.Save();
	}
	private static List<System.Action> saveQueue = new List<System.Action>();
	private static List<System.Action> loadQueue = new List<System.Action>();

	public static void SignForSave (System.Action a) {
		saveQueue.Add(a);
	}

	public static void SignForLoad (System.Action a) {
		loadQueue.Add(a);
	}

	public static void SaveBool (string key, bool b) {
		key += "bool";
		int v = 0;
		if (b)
			v = 1;
		PlayerPrefs.SetInt(key, v);
	}

	public static bool LoadBool (string key, bool def = false) {
		key += "bool";
		if (!PlayerPrefs.HasKey(key))
			return def;
		int v = PlayerPrefs.GetInt(key);
		return v == 1;
	}

	public static void SaveLong (string key, long l) {
		key += "long";
		// PlayerPrefs has no long slot, so the value is kept as its decimal text and parsed back
		// in LoadLong.
		string t = l.ToString();
		PlayerPrefs.SetString(key, t);
	}

	public static long LoadLong(string key, long def = 0) {
		key += "long";
		string t = PlayerPrefs.GetString(key);
		if (!PlayerPrefs.HasKey(key))
			return def;
		return System.Convert.ToInt64(t);
	}

	public static void SaveInt (string key, int i) {
		key += "int";
		PlayerPrefs.SetInt(key, i);
	}

	public static int LoadInt (string key, int def = 0) {
		key += "int";
		if (!PlayerPrefs.HasKey(key))
			return def;
		
		return PlayerPrefs.GetInt(key);
	}

	public static void SaveFloat (string key, float f) {
		key += "float";
		PlayerPrefs.SetFloat(key, f);
	}

	public static float LoadFloat (string key, float def = 0) {
		key += "float";
		if (!PlayerPrefs.HasKey(key))
			return def;
		
		return PlayerPrefs.GetFloat(key);
	}

	public static void SaveString (string key, string s) {
		key += "String";
		PlayerPrefs.SetString(key, s);
	}

	public static string LoadString (string key) {
		key += "String";
		if (!PlayerPrefs.HasKey(key)) {
			return "Null";
		}
		return PlayerPrefs.GetString(key);
	}
}
