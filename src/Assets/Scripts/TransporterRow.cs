/*
 * Shows one transporter's name, count, rate and price, and hires more of it for gold.
 */
using UnityEngine;
using UnityEngine.UI;

public class TransporterRow : MonoBehaviour {
	public Text nameText;
	public Text infoText;
	public Text costText;
	public Image image, fillImage;

	[System.NonSerialized]
	public Transporter t;

	public void Create(Transporter _t) {
		t = _t;
		nameText.text = t.name + " - " + Game.FancyNumbers(t.count);
		infoText.text = t.name + " Sells " + t.power + " Units of Goods Every " + t.speed + " Second";
		costText.text = Game.FancyNumbers(t.cost);
	}

	public void Write() {
		nameText.text = t.name + " - " + t.count;
	}

	public void Hire () {
		int multi = Game.buyMulti;
		// Hires as many as the gold covers, capped at Game.buyMulti when that is 100 or less. For
		// example, 5000 gold at cost 300 gives 16, or 10 with a multiplier of 10, costing 3000.
		long buyAmount = Game.gold/t.cost;
		if (multi <= 100 && buyAmount > multi) {
			buyAmount = multi;
		}
		if (buyAmount > 0) {
			if (Game.gold >= buyAmount * t.cost) {
				Game.SetGold(-(buyAmount * t.cost));
				t.count += buyAmount;
				nameText.text = t.name + " - " + Game.FancyNumbers(t.count);
			} else {
				Message.NotEnoughGold();
			}
		} else {
			Message.NotEnoughGold();
		}
	}

	void Start () {

	}

	void Update () {

	}
}
