/*
 * Runs the cart transporters that sell stored goods for gold automatically. Each Transporter
 * counts down speed seconds per cycle in the coroutine started by Transporters.Start, then sells
 * up to power x count units. Manufactured goods sell first and raw ones after, limited to the
 * types switched on in mResourceSellable and resourceSellable. Transporters builds the toggle rows
 * and transporter rows, and gates the panel behind a gold purchase. It saves the unlock flag, the
 * toggles and each transporter's count and remaining time through SaveManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Transporter {
	public string name;
	public long count;
	public int power;
	public int cost;
	public float speed;
	[System.NonSerialized]
	public float speedLeft;
	public Sprite image;

	public void Update () {
		// Idle until at least one is hired. The countdown runs on deltaTime, and once speedLeft is
		// at or below zero the next frame sells and restarts it. The fill shown belongs to the row
		// in Transporters.rows[0].
		if (count > 0) {
			if (speedLeft <= 0) {
				Sell();
			} else {
				speedLeft -= Time.deltaTime;
				if (Transporters.rows[0].fillImage.gameObject.activeInHierarchy)
					Transporters.rows[0].fillImage.fillAmount = 1 - speedLeft/speed;
			}
		}
	}

	/// <summary>
	/// Does what Sell does for time cycles at once, with capacity power x count x time, but without
	/// resetting speedLeft or showing floating text.
	/// </summary>
	public void SellTimes (int time) {
		long power_ = power * count * time;
		// Manufactured types go from index 7 down to 0 before any raw type, so higher indices sell
		// first.
		for (int i = 7 ; i>=0 ; --i) {
			if (Transporters.mResourceSellable[i]) {
				MResourceType type = (MResourceType) i;
				if (Game.warehouse.GetResource(type).amount > 0) {
					int _price = Workshops.rows[i].w.price;
					if (Game.priceBuffActive)
						_price *= 2;
					// Sells the whole stock if capacity allows and carries the rest on; otherwise
					// sells exactly the remaining capacity and stops.
					if (Game.warehouse.GetResource(type).amount <= power_) {
						long y = Game.warehouse.GetResource(type).amount;
						power_ -= y;
						Game.warehouse.Adjust(type, -y);
						Game.SetGold(y * _price);
					} else {
						Game.SetGold(power_ * _price);
						Game.warehouse.Adjust(type, -power_);
						power_ = 0;
					}
				}
			}
			if (power_ == 0)
				break;
		}
		if (power_ > 0) {
			for (int i = 8 ; i>=0 ; --i) {
				if (Transporters.resourceSellable[i]) {
					RawResourceType type = (RawResourceType) i;
					if (Game.warehouse.GetResource(type).amount > 0) {
						int _price = R.prices[i];
						if (Game.priceBuffActive)
							_price *= 2;
						if (Game.warehouse.GetResource(type).amount <= power_) {
							long y = Game.warehouse.GetResource(type).amount;
							power_ -= y;
							Game.warehouse.Adjust(type, -y);
							Game.SetGold(y * _price);
						} else {
							Game.SetGold(power_ * _price);
							Game.warehouse.Adjust(type, -power_);
							power_ = 0;
						}
					}
				}
				if (power_ == 0)
					break;
			}
		}
	}

	public void Sell () {
		speedLeft = speed;
		// Capacity for one cycle: power 5 with 4 hired gives 20 units. With 12 of a manufactured
		// good at 50 gold, those 12 pay 600, and 8 units go on to the next sellable type in stock.
		long power_ = power * count;
		// Total gold earned this cycle, shown once as floating text at the end.
		long sellPower_ = 0;
		for (int i = 7 ; i>=0 ; --i) {
			if (Transporters.mResourceSellable[i]) {
				MResourceType type = (MResourceType) i;
				if (Game.warehouse.GetResource(type).amount > 0) {
					int _price = Workshops.rows[i].w.price;
					if (Game.priceBuffActive)
						_price *= 2;
					if (Game.warehouse.GetResource(type).amount <= power_) {
						long y = Game.warehouse.GetResource(type).amount;
						power_ -= y;
						Game.warehouse.Adjust(type, -y);
						Game.SetGold(y * _price);
						sellPower_ += y * _price;
					} else {
						Game.SetGold(power_ * _price);
						Game.warehouse.Adjust(type, -power_);
						sellPower_ += power_ * _price;
						power_ = 0;
					}
				}
			}
			if (power_ == 0)
				break;
		}
		if (power_ > 0) {
			for (int i = 8 ; i>=0 ; --i) {
				if (Transporters.resourceSellable[i]) {
					RawResourceType type = (RawResourceType) i;
					if (Game.warehouse.GetResource(type).amount > 0) {
						int _price = R.prices[i];
						if (Game.priceBuffActive)
							_price *= 2;
						if (Game.warehouse.GetResource(type).amount <= power_) {
							long y = Game.warehouse.GetResource(type).amount;
							power_ -= y;
							Game.warehouse.Adjust(type, -y);
							Game.SetGold(y * _price);
							sellPower_ += y * _price;
						} else {
							Game.SetGold(power_ * _price);
							Game.warehouse.Adjust(type, -power_);
							sellPower_ += power_ * _price;
							power_ = 0;
						}
					}

				}
				if (power_ == 0)
					break;
			}
		}
		if (sellPower_ > 0)
			FloatText.FloatGold(Game.FancyNumbers(sellPower_));
	}

	public void Save () {
		// Keys derive from name, so each transporter's name gives it its own saved count and time.
		string c = name + "TransporterCount";
		string s = name + "TransporterSpeedLeft";
		SaveManager.SaveLong(c, count);
		SaveManager.SaveFloat(s, speedLeft);
	}

	public void Load () {
		string c = name + "TransporterCount";
		string s = name + "TransporterSpeedLeft";
		count = SaveManager.LoadLong(c, 0);
		speedLeft = SaveManager.LoadFloat(s, 0);
	}
}

public class Transporters : MonoBehaviour {
	public GameObject mainPanel, lockPanel;
	public RectTransform transportersContent;
	public RectTransform sellAbleContent;
	public List<Transporter> transporters;
	public static RectTransform transporterRow;
	public static RectTransform sellAllowRow;
	public static Transporters current;
	public Text cartUnlockCostText;

	public static bool[] resourceSellable = new bool[9];
	public static bool[] mResourceSellable = new bool[8];

	private long cartUnlockCost = 20000;
	/// <summary>
	/// Has one slot. Each transporter row built in Start is stored in slot 0, and
	/// Transporter.Update draws the fill on that row.
	/// </summary>
	public static TransporterRow[] rows = new TransporterRow[1];
	public static SellAllowRow[] rawSellAllowRows = new SellAllowRow[9];
	public static SellAllowRow[] mSellAllowRows = new SellAllowRow[8];
	public static bool cartUnlocked = false;

	void Awake () {
		SaveManager.SignForLoad(Load);
		SaveManager.SignForSave(Save);
	}

	void Start () {
		current = this;
		cartUnlockCostText.text = Game.FancyNumbers(cartUnlockCost);

		transporterRow = Resources.Load<RectTransform>("Prefabs/transporterRow");
		sellAllowRow = Resources.Load<RectTransform>("Prefabs/sellAllowRow");

		// Toggle rows start from whatever the sellable flags hold when Start runs.
		for (int i = 0 ; i < resourceSellable.Length ; ++i) {
			RawResourceType type = (RawResourceType) i;
			RectTransform newRow = Instantiate(sellAllowRow);
			newRow.SetParent(sellAbleContent);
			SellAllowRow row = newRow.GetComponent<SellAllowRow>();
			rawSellAllowRows[i] = row;
			row.Create(type, resourceSellable[i]);
		}

		for (int i = 0 ; i < mResourceSellable.Length ; ++i) {
			MResourceType type = (MResourceType) i;
			RectTransform newRow = Instantiate(sellAllowRow);
			newRow.SetParent(sellAbleContent);
			SellAllowRow row = newRow.GetComponent<SellAllowRow>();
			mSellAllowRows[i] = row;
			row.Create(type, mResourceSellable[i]);
		}

		foreach (Transporter t in transporters) {
			RectTransform newRow = Instantiate(transporterRow);
			newRow.SetParent(transportersContent);
			TransporterRow row = newRow.GetComponent<TransporterRow>();
			row.Create(t);
			rows[0] = row;
			// On a first run the countdown starts at a full cycle. Otherwise it is left unchanged,
			// so a loaded remaining time carries over.
			if (SaveManager.firstRun) {
				t.speedLeft = t.speed;
			}
		}

		// The coroutine is started by name and ticks every transporter once per frame.
		StartCoroutine("myUpdate");
	}

	public void OpenCartPanel () {
		mainPanel.SetActive(cartUnlocked);
		lockPanel.SetActive(!cartUnlocked);
	}

	public void UnlockCartPanel () {
		// Returns early when already unlocked, so the gold is never charged twice.
		if (cartUnlocked)
			return;
		if (Game.gold >= cartUnlockCost) {
			Game.SetGold(-cartUnlockCost);
			cartUnlocked = true;
			lockPanel.SetActive(false);
			mainPanel.SetActive(true);
		} else {
			Message.NotEnoughGold();
		}
	}

	IEnumerator myUpdate () {
		while (true) {
			foreach (Transporter t in transporters) {
				t.Update();
			}
			yield return null;
		}
	}

	public void Save () {
		string c = "CartUnlocked";
		SaveManager.SaveBool(c, cartUnlocked);
		foreach (Transporter t in transporters) {
			t.Save();
		}
		for (int i = 0 ; i < resourceSellable.Length ; ++i) {
			// Keys become rSellAble0bool to rSellAble8bool and mSellAble0bool to mSellAble7bool
			// after SaveBool adds its tag.
			string s = "rSellAble" + i;
			SaveManager.SaveBool(s, resourceSellable[i]);
		}
		for (int i = 0 ; i < mResourceSellable.Length ; ++i) {
			string s = "mSellAble" + i;
			SaveManager.SaveBool(s, mResourceSellable[i]);
		}
	}

	public void Load () {
		string c = "CartUnlocked";
		cartUnlocked = SaveManager.LoadBool(c, false);
		foreach (Transporter t in transporters) {
			t.Load();
		}
		for (int i = 0 ; i < resourceSellable.Length ; ++i) {
			string s = "rSellAble" + i;
			// Types that were never saved load as not sellable.
			resourceSellable[i] = SaveManager.LoadBool(s, false);
		}
		for (int i = 0 ; i < mResourceSellable.Length ; ++i) {
			string s = "mSellAble" + i;
			mResourceSellable[i] = SaveManager.LoadBool(s, false);
		}
	}
}
