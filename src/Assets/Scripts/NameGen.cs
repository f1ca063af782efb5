/*
 * Builds random lowercase names of four to six letters from a fixed pattern of slots filled from
 * the five-vowel array sesliler and the eighteen-consonant array sessizler. Each read of the sesli
 * or sessiz property draws a new random letter, so repeated slots in a pattern usually differ.
 */
using System;
using UnityEngine;

public class NameGen : MonoBehaviour {

	static string[] sesliler = new string[5]{ "a", "e", "i", "o", "u" };
	static string[] sessizler = new string[18]{ "b" , "c", "d", "f", "g", "h", "k","l", "m", "n", "p", "r", "s", "t", "v", "y", "z","x" };
	void Start () {
		
	}
	
	void Update () {
		
	}

	public static string RandomName()
	{
		// Integer Random.Range excludes its upper bound, so a is 4, 5 or 6 and the default branch
		// is not reached.
		int a = UnityEngine.Random.Range(4,7);
		switch(a)
		{
		case 4:
			return NameLenght4();
		case 5:
			return NameLenght5();
		case 6:
			return NameLenght6();
		default:
			return "Dora";
		}
	}

	static string NameLenght4()
	{
		// 1 to 4, one per pattern; consonant, vowel, consonant, vowel might give "kane".
		int a = UnityEngine.Random.Range (1, 5);
		switch (a) {
		case 1:
			return sesli + sessiz + sessiz + sesli;
		case 2:
			return sessiz + sesli + sesli + sessiz;
		case 3:
			return sessiz + sesli + sessiz + sesli;
		case 4:
			return sesli + sessiz + sesli + sessiz;
		default:
			return "Dora";
		}
	}

	static string NameLenght5()
	{
		int a = UnityEngine.Random.Range (1, 6);
		switch (a) {
		case 1:
			return sessiz + sesli + sessiz + sesli + sessiz;
		case 2:
			return sesli + sessiz + sessiz + sesli + sessiz;
		case 3:
			return sesli + sessiz + sesli + sessiz + sessiz;
		case 4:
			return sessiz + sessiz + sesli + sessiz + sesli;
		case 5:
			return sessiz + sesli + sesli + sessiz + sessiz;
		default:
			return "Dora";
		}
	}

	static string NameLenght6()
	{
		int a = UnityEngine.Random.Range (1, 8);
		switch (a) {
		case 1:
			return sessiz + sesli + sessiz + sessiz + sesli + sessiz;
		case 2:
			return sessiz + sesli + sessiz + sessiz + sesli + sessiz;
		case 3:
			return sessiz + sesli + sessiz + sesli + sessiz + sessiz;
		case 4:
			return sessiz + sessiz + sesli + sesli + sessiz + sessiz;
		case 5:
			return sesli + sessiz + sessiz + sessiz + sesli + sessiz;
		case 6:
			return sesli + sessiz + sessiz + sesli + sessiz + sessiz;
		case 7:
			return sessiz + sessiz + sesli + sesli + sessiz + sessiz;
		default:
			return "Dora";
		}
	}

	static string sesli
	{
		// Index runs from 0 to Length - 1, since the int upper bound is exclusive.
		get{return sesliler [UnityEngine.Random.Range (0, sesliler.Length)];}
	}
	static string sessiz
	{
		get{return sessizler [UnityEngine.Random.Range (0, sessizler.Length)];}
	}

}
