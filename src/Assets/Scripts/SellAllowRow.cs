/*
 * A toggle row that marks one raw or manufactured type as sellable by the transporters. The Create
 * overload used sets m, which decides which Transporters array OnToggle writes. Raw rows appear
 * once the type is unlocked; manufactured ones appear once their workshop is unlocked.
 */
using UnityEngine;
using UnityEngine.UI;

public class SellAllowRow : MonoBehaviour {
	public GameObject go;
	public Image img;
	public Toggle toggle;

	private RawResourceType rawType;
	private MResourceType mType;
	private bool m = false;

	void Start () {

	}

	void Update () {

	}

	public void Create (RawResourceType type, bool t = false) {
		rawType = type;
		img.sprite = Game.GetResourceSprite(type);
		toggle.isOn = t;
		go.SetActive(R.allowedResources[(int) type]);
	}

	public void Create (MResourceType type, bool t = false) {
		m = true;
		mType = type;
		img.sprite = Game.GetResourceSprite(type);
		toggle.isOn = t;
		go.SetActive(Workshops.rows[(int) type].w.unlocked);
	}

	public void OnToggle () {
		if (m)
			Transporters.mResourceSellable[(int) mType] = toggle.isOn;
		else
			Transporters.resourceSellable[(int) rawType] = toggle.isOn;
	}
}
