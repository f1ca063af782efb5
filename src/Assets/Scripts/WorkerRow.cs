/*
 * One worker's row: its name with the count, its hire cost, and a Hire action that spends gold.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorkerRow : MonoBehaviour {
	public GameObject go;
	public Text nameText;
	public Text costText;
	public Image image, fillImage;

	[System.NonSerialized]
	public Worker w;

	public void Create (Worker _w) {
		w = _w;
		image.sprite = Game.GetWorkerSprite(w.type);
		nameText.text = w.name + " - " + Game.FancyNumbers(w.count);
		costText.text = Game.FancyNumbers(w.cost);
		go.SetActive(R.allowedResources[(int) w.type]);
	}

	public void Hire () {
		// Example: gold 25, cost 10, multiplier 1. Gold pays for 25/10 = 2, which the multiplier
		// caps at 1. A multiplier above 100 buys everything the gold pays for.
		long buyAmount = Game.gold / w.cost;
		if (Game.buyMulti <= 100 && buyAmount > Game.buyMulti)
			buyAmount = Game.buyMulti;
		if (buyAmount <= 0) {
			Message.NotEnoughGold();
			return;
		}
		Game.SetGold(-(buyAmount * w.cost));
		w.count += buyAmount;
		nameText.text = w.name + " - " + Game.FancyNumbers(w.count);
	}
}
