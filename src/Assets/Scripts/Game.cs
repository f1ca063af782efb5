/*
 * Holds the game's shared state as statics: gold, diamond and black balances, the warehouse, the
 * buy multiplier and sprite tables that Awake loads from Resources. Awake also hands Save and Load
 * to SaveManager; they write and restore balances, resource amounts, allowed flags and the logout
 * time, and Load turns that time into offTime in seconds. The Set methods change a balance and
 * raise a dirty flag, and Update redraws only the flagged labels through FancyNumbers. The rest
 * are static helpers for number and time text, percent rolls, sprite lookup, and delays and
 * flashes run as coroutines on the current instance.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;
using UnityEngine.Audio;

public class Game : MonoBehaviour 
{

	public Text goldText, foodText, blackText;
	/// <summary>
	/// Set in Awake; static Flash goes through it, so Flash needs an awakened instance.
	/// </summary>
	public static Game current;
	public RectTransform goldPanel;
	public static Sprite crossedSwords,goldSprite,barrelSprite,diamondSprite,blackDiamond;

	/// <summary>
	/// Balances are static so any script can reach them; change them through SetGold, SetDiamond
	/// and SetBlack so the labels refresh.
	/// </summary>
	public static long gold = 0, diamond = 0,black=0;
	public static string gpURL="https://play.google.com/store/apps/details?id=com.example.trade";
	/// <summary>
	/// Update reformats a label only while its flag is true, then clears it; updateFood drives the
	/// diamond label.
	/// </summary>
	public static bool updateGold = true, updateFood = true,updateFame=true,updateBlack=true;
	public static Sprite[] prizes = new Sprite[10];
	/// <summary>
	/// Indexed by the int value of the matching enum; sizes 9, 8 and 3 match the loops in Save and
	/// Load.
	/// </summary>
	static Sprite[] resourceSprites = new Sprite[9];
	static Sprite[] mResourceSprites = new Sprite[8];
	static Sprite[] iResourceSprites = new Sprite[3];
	static Sprite[] workerSprites = new Sprite[9];
	public static Warehouse warehouse = new Warehouse ();
	public Text buyMultiText;
	public static int buyMulti = 1,tapPower=1;

	/// <summary>
	/// Seconds between the saved logout time and the moment Load ran; OfflineSimulator spends this
	/// time.
	/// </summary>
	public static float offTime;

    public static bool priceBuffActive;

	/// <summary>
	/// Thresholds for the K, M, B and T suffixes in FancyNumbers.
	/// </summary>
	public static long k = 1000;
	public static long k10 = 10000;
	public static long k100 = 100000;
	public static long m = 1000000;
	public static long m10 = 10000000;
	public static long m100 = 100000000;
	public static long b = 1000000000;
	public static long b10 = 10000000000;
	public static long b100 = 100000000000;
	public static long t = 1000000000000;
	public static long t10 = 10000000000000;
	public static long t100 = 100000000000000;

	void Awake()
	{
		current = this;
		for (int i = 0; i < resourceSprites.Length; i++) 
		{
			// Asset names must equal the enum member names, and Resources.Load returns null for a
			// missing asset, leaving that slot empty. Commodity and worker sprites share the
			// RawResourceType index.
			string path = "Sprites/Commodities/"+((RawResourceType)i).ToString();
			string path2 = "Sprites/Workers/"+((RawResourceType)i).ToString();
			resourceSprites [i] = Resources.Load<Sprite> (path);
			workerSprites [i] = Resources.Load<Sprite> (path2);
		}
		for (int i = 0; i < mResourceSprites.Length; i++) 
		{
			string path = "Sprites/Commodities/"+((MResourceType)i).ToString();
			mResourceSprites [i] = Resources.Load<Sprite> (path);
		}
		for (int i = 0; i < iResourceSprites.Length; i++) 
		{
			string path = "Sprites/Commodities/"+((IResourceType)i).ToString();
			iResourceSprites [i] = Resources.Load<Sprite> (path);
		}
		crossedSwords = Resources.Load<Sprite> ("Sprites/crossedSwords");
		goldSprite = Resources.Load<Sprite> ("Sprites/gold2");
		barrelSprite = Resources.Load<Sprite> ("Sprites/barrels");
		diamondSprite = Resources.Load<Sprite> ("Sprites/food");
		blackDiamond = Resources.Load<Sprite> ("Sprites/blackDiamond");

		for (int i = 0; i < 10; i++) 
		{
			// Prize assets are named 1 to 10, so prizes[0] holds asset "1".
			prizes [i] = Resources.Load<Sprite> ("Sprites/Prizes/" + (i + 1).ToString ());
		}

		SaveManager.SignForSave (Save);
		SaveManager.SignForLoad (Load);
	}

	void Start () 
	{
	}

	void Save()
	{
		SaveManager.SaveLong ("Gold", gold);
		SaveManager.SaveInt ("TapPower", tapPower);
		SaveManager.SaveLong ("Diamond", diamond);
		SaveManager.SaveLong ("Black", black);
		// The logout time is stored as text in the current culture's format, and Load parses it
		// back with DateTime.Parse to work out offTime.
		SaveManager.SaveString ("LogOutTime", System.DateTime.Now.ToString());

		for (int i = 0; i < 9; i++) 
		{
			// Keys must match those Load reads, e.g. resource3 and resourceAllowed3 for
			// RawResourceType 3.
			string str = "resource"+i.ToString ();
			string str1 = "resourceAllowed"+i.ToString ();
			RawResourceType t = (RawResourceType)i;
			SaveManager.SaveLong (str,warehouse.GetResource(t).amount);
			SaveManager.SaveBool (str1, R.allowedResources [i]);
		}
		for (int i = 0; i < 8; i++) 
		{
			string str = "mResource"+i.ToString ();
			MResourceType t = (MResourceType)i;
			SaveManager.SaveLong (str,warehouse.GetResource(t).amount);
		}
		for (int i = 0; i < 3; i++) 
		{
			string str = "iResource" + i.ToString ();
			IResourceType t = (IResourceType)i;
			SaveManager.SaveLong (str, warehouse.GetResource (t).amount);
		}
	}

	void Load()
	{
		gold = SaveManager.LoadLong ("Gold",0);
		tapPower = SaveManager.LoadInt ("TapPower",0);
		diamond = SaveManager.LoadLong ("Diamond",0);
		black = SaveManager.LoadLong ("Black",0);
		DateTime last = DateTime.Parse (SaveManager.LoadString ("LogOutTime"));
		// Wall-clock gap: a save at 10:00 loaded at 10:05 gives 300 seconds.
		TimeSpan off = (DateTime.Now - last);
		offTime = (float)off.TotalSeconds;

		// a ends as the highest index whose allowed flag is set, since each later true flag
		// overwrites it.
		int a = 0;
		for (int i = 0; i < 9; i++) 
		{
			string str = "resource" + i.ToString ();
			string str1 = "resourceAllowed" + i.ToString ();
			RawResourceType t = (RawResourceType)i;
			warehouse.Adjust (t,SaveManager.LoadLong (str,0));
			R.allowedResources [i] = SaveManager.LoadBool (str1,false);
			if (R.allowedResources [i])
				a = i;
		}
		for (int i = 0; i < 8; i++) 
		{
			string str = "mResource"+i.ToString ();
			MResourceType t = (MResourceType)i;
			warehouse.Adjust (t,SaveManager.LoadLong (str,0));
		}
		for (int i = 0; i < 3; i++) 
		{
			string str = "iResource"+i.ToString ();
			IResourceType t = (IResourceType)i;
			warehouse.Adjust (t,SaveManager.LoadLong (str,0));
		}
		// Unlockable becomes the resource after the highest allowed one: allowed 0 to 2 gives a =
		// 2 and unlockable 3. With none allowed a stays 0 and unlockable becomes 1; when index 8
		// is allowed the value is left as is.
		if (a < 8)
			R.unlockable = a + 1;
		// The black label is written directly here, not through the updateBlack flag.
		blackText.text=FancyNumbers (black);

	}

	public void OpenGooglePlay()
	{
		Application.OpenURL (gpURL);
	}

	void Initialize()
	{

	}

	void Update () 
	{
		if(updateGold)
		{
			goldText.text = FancyNumbers (gold);
			updateGold = false;
		}
		if(updateFood)
		{
			foodText.text = FancyNumbers (diamond);
			updateFood = false;
		}
		if(updateBlack)
		{
			blackText.text = FancyNumbers (black);
			updateBlack = false;
		}
	}

	public void OnTapBuyMulti()
	{
		// Each tap advances 1, 10, 50, 100, then 200000000 shown as max, then back to 1; any other
		// value also returns to 1.
		if (buyMulti == 1)
		{
			buyMulti = 10;
			buyMultiText.text = "x"+buyMulti;
		}
		else if (buyMulti == 10)
		{
			buyMulti = 50;
			buyMultiText.text = "x"+buyMulti;
		}
		else if (buyMulti == 50)
		{
			buyMulti = 100;
			buyMultiText.text = "x"+buyMulti;
		}
		else if (buyMulti == 100)
		{
			buyMulti = 200000000;
			buyMultiText.text = "max";
		}
		else
		{
			buyMulti = 1;
			buyMultiText.text = "x"+buyMulti;
		}
	}

	/// <summary>
	/// Adds i to the balance instead of replacing it; a negative value spends.
	/// </summary>
	public static void SetGold(long i)
	{
		Game.gold += i;
		updateGold = true;
	}

	public static void SetDiamond(long i)
	{
		Game.diamond += i;
		updateFood = true;
	}

	public static void SetBlack(long i)
	{
		Game.black += i;
		updateBlack = true;
	}

	/// <summary>
	/// Abbreviates by slicing decimal digits, truncating instead of rounding: 1234 gives "1,234",
	/// 12345 gives "12.3K", 987654321 gives "987.6M", 1500000000 gives "1.5B". Values under 1000,
	/// including every negative one, come back unchanged.
	/// </summary>
	public static string FancyNumbers(long i)
	{
		if (i < k)
			return i.ToString();

		char[] cArray = i.ToString().ToCharArray();
		string s = i.ToString();

		if (i >= t100)
		{
			//trilyon
			s = cArray[0] + string.Empty + cArray[1] + string.Empty + cArray[2] + "." + cArray[3] + "T";	
		}
		else if (i >= t10)
		{
			//trilyon
			s = cArray[0] + string.Empty + cArray[1] + "." + cArray[2] + "T";	
		}
		else if (i >= t)
		{
			//trilyon
			s = cArray[0] + "." + cArray[1] + "T";	
		}
		else if(i >= b100)
		{
			//milyar
			s = cArray[0] + string.Empty + cArray[1] + string.Empty + cArray[2] + "." + cArray[3] + "B";
		}
		else if (i >= b10)
		{
			//milyar
			s = cArray[0] + string.Empty + cArray[1] + "." + cArray[2] + "B";
		}
		else if (i >= b)
		{
			//milyar
			s = cArray[0] + "." + cArray[1] + "B";
		}
		else if(i >= m100)
		{
			//million
			s = cArray[0] + string.Empty + cArray[1] + string.Empty + cArray[2] + "." + cArray[3] + "M";
		}
		else if(i >= m10)
		{
			//million
			s = cArray[0] + string.Empty + cArray[1] + "." + cArray[2] + "M";
		}
		else if(i >= m)
		{
			//million
			s = cArray[0] + "." + cArray[1] + "M";
		}
		else if (i >= k100)
		{
			//thousand
			s = cArray[0] + string.Empty + cArray[1] + string.Empty + cArray[2] + "." + cArray[3] + "K";
		}
		else if (i >= k10)
		{
			//thousand
			s = cArray[0] + string.Empty + cArray[1] + "." + cArray[2] + "K";
		}
		else if (i >= k)
		{
			//thousand
			s = cArray[0] + "," + cArray[1] + cArray[2]  + cArray[3];
		}

		return s;
	}

	/// <summary>
	/// chance is a percentage: Roll(25) is true when the draw from 0 to 100 lands at or below 25,
	/// about a quarter of the time; 100 or more always passes.
	/// </summary>
	public static bool Roll(float chance)
	{
		float random = UnityEngine.Random.Range(0.0f, 100.0f);
		return random <= chance;
	}

	/// <summary>
	/// Formats seconds as HH:MM:SS, dropping fractions: 3725.9 gives h = 1, r = 125, m = 2, s = 5,
	/// so "01:02:05"; 75 gives "00:01:15"; 7.8 gives "00:00:07".
	/// </summary>
	public static string FloatToTime(float f)
	{
		if (f >= 3600)
		{
			// f is cast to int before dividing, so this is integer division.
			int h = (int) f / 3600;
			int r = (int)f - h * 3600;
			int m = 0;
			int s = 0;
			string hString  = null;
			string mString  = null;
			string sString = null;

			// When r is 0 the time is a whole hour and m and s stay 0.
			if(r > 0)
			{
				m = r / 60;
				s = r - (m * 60);
			}
			if (h >= 10)
				hString = h.ToString ();
			else
				hString = "0" + h.ToString ();

			if (m >= 10)
				mString = m.ToString ();
			else
				mString = "0" + m.ToString ();

			if (s >= 10)
				sString = s.ToString ();
			else
				sString = "0" + s.ToString ();

			return hString +":"+mString+":"+sString;
		}
		else if (f >= 60 && f < 3600)
		{
			string secString = null;
			string minString = null;
			int min = (int) f / 60;
			int sec = (int) f - min * 60;
			if (min >= 10)
				minString = min.ToString ();
			else
				minString = "0" + min;

			if (sec >= 10)
				secString = sec.ToString ();
			else
				secString = "0" + sec;


			return  "00:"+minString+":"+secString;
		}
		else
		{
			string s = null;

			if (f >= 10)
				s = ((int)f).ToString ();
			else
				s = "0" + (int)f;
			return "00:00:"+s;
		}
	}

	/// <summary>
	/// Shortens a float by taking leading characters of its text: 123.456 gives "123.4", 45.7 gives
	/// "45", 3.14159 gives "3.1" and 7 gives "7". The separator follows the current culture.
	/// </summary>
	public static string SimpleFloat(float f)
	{
		char[] cArray = f.ToString().ToCharArray();
		string s = string.Empty;


		if (f >= 100)
		{
			if (cArray.Length >= 5)
				s = cArray[0] + string.Empty + cArray[1] + string.Empty + cArray[2] + string.Empty + cArray[3] + string.Empty + cArray[4];
			else
				s = cArray[0] + string.Empty + cArray[1] + string.Empty + cArray[2];
		}
		else if (f >= 10)
		{
			s = cArray[0] + string.Empty + cArray[1];
		}
		else if(cArray.Length < 2)
		{
			s = cArray[0].ToString();
		}
		else if(cArray.Length < 3)
		{
			s = cArray[0] + string.Empty + cArray[1];
		}
		else
		{
			s = cArray[0] + string.Empty + cArray[1] + string.Empty + cArray[2];
		}

		return s;
	}

	/// <summary>
	/// Tamamladıktan sonra ne yapılmak istediğini gönderiyorsun.
	/// </summary>
	public void WaitForMS(float sec,Action a=null)
	{
		// An empty action lets Wait invoke a without a null check.
		if (a == null)
			a = () => { };
		// The coroutine runs on this MonoBehaviour, so it stops if this object is disabled or
		// destroyed before the delay ends.
		StartCoroutine (Wait (sec, a));
	}

	public static Sprite GetResourceSprite(RawResourceType t)
	{
		// Before Awake has filled the tables, lookups return null.
		return resourceSprites[(int)t];
	}

	public static Sprite GetWorkerSprite(RawResourceType t)
	{
		return workerSprites[(int)t];
	}

	public static Sprite GetResourceSprite(MResourceType t)
	{
		return mResourceSprites[(int)t];
	}

	public static Sprite GetResourceSprite(IResourceType t)
	{
		return iResourceSprites[(int)t];
	}

	public static void Flash(GameObject g)
	{
		Game.current.flash (g);
	}

	void flash(GameObject g)
	{
		StartCoroutine ("Flashing", g);
	}

	/// <summary>
	/// Hides g for about 0.15 s of scaled frame time, then shows it again; g ends active even if it
	/// started inactive.
	/// </summary>
	IEnumerator Flashing(GameObject g)
	{
		float flashTime = 0.15f;
		float flashTimeLeft = flashTime;
		g.SetActive (false);
		while(true)
		{
			if (flashTimeLeft <= 0)
			{
				g.SetActive (true);
				break;
			}
			flashTimeLeft -= Time.deltaTime;
			yield return null;
		}
	}

	IEnumerator Wait(float sec,Action a)
	{
		// WaitForSeconds uses scaled time, so a Time.timeScale of 0 holds the action back.
		yield return new WaitForSeconds (sec);
		a ();
	}
}
