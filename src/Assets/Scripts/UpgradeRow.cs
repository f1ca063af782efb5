using UnityEngine;
using UnityEngine.UI;

public class UpgradeRow : MonoBehaviour {
	public GameObject go;
	public Image image;
	public Text infoText;
	public Text costText;

	private Worker w;

	// The next level's cost follows from the worker's collect power, so nothing more is saved.
	private long cost {
		get { return 10L * w.cost * w.collectPower; }
	}

	public void Create (Worker _w) {
		w = _w;
		image.sprite = Game.GetWorkerSprite(w.type);
		go.SetActive(R.allowedResources[(int) w.type]);
		Write();
	}

	void Write () {
		infoText.text = w.name + " Collects " + w.collectPower + " Units";
		costText.text = Game.FancyNumbers(cost);
	}

	public void Buy () {
		if (Game.gold < cost) {
			Message.NotEnoughGold();
			return;
		}
		Game.SetGold(-cost);
		w.collectPower++;
		Write();
	}
}
