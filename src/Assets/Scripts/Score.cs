/*
 * Tracks a score bought with diamonds, and sells diamonds for gold; each purchase waits for a
 * confirmation dialog. The score is saved and loaded through the SaveManager queues registered in
 * Awake. Its value picks the prize sprite shown in two images.
 */
using UnityEngine;
using UnityEngine.UI;

public class Score : MonoBehaviour {
	public GameObject panel;
	public Text scoreText;
	public Image scoreImg, scoreImg2;

	public int score = 0;

	void Awake () {
		SaveManager.SignForLoad(Load);
		SaveManager.SignForSave(Save);
	}

	void Start () {
		scoreText.text = Game.FancyNumbers(score);
		SetScoreImg();
	}

	void Update () {

	}

	public void Save () {
		SaveManager.SaveInt("Score", score);
	}

	public void Load () {
		score = SaveManager.LoadInt("Score", 0);
	}

	void AddScore (int i) {
		score += i;
		scoreText.text = Game.FancyNumbers(score);
		SetScoreImg();
	}

	void SetScoreImg () {
		if (score > 100) {
			scoreImg.sprite = Game.prizes[9];
			scoreImg2.sprite = Game.prizes[9];
		} else {
			// Scores 0 to 100 map to prizes 0 to 5 in steps of 20, for example 45 / 20 = 2.
			// Anything above 100 uses prize 9.
			int v = score / 20;
			scoreImg.sprite = Game.prizes[v];
			scoreImg2.sprite = Game.prizes[v];
		}
	}

	public void Open () {
		panel.SetActive(true);
		scoreText.text = Game.FancyNumbers(score);
	}

	public void Close () {
		panel.SetActive(false);
	}

	public void BuyScore () {
		// Buys as many points as the diamonds cover at Game.m each, capped at Game.buyMulti when
		// that is 100 or less. The amount is fixed here, and the callback spends it only if the
		// player confirms.
		int buyAmount = (int)(Game.diamond / Game.m);
		if (Game.buyMulti <= 100 && buyAmount > Game.buyMulti) {
			buyAmount = Game.buyMulti;
		}

		if ((buyAmount <= 0))
			Message.NotEnoughDiamond();
		else {
			Confirm.Validate("Do you Want To Add " + buyAmount + " Score Points This Will Cost You " + (Game.FancyNumbers(buyAmount * Game.m)) + " Diamonds ?",
				() => {
					Game.SetDiamond(-(buyAmount * Game.m));
					AddScore(buyAmount);
				});
		}
	}

	public void BuyDiamod () {
		long buyAmount = Game.gold / Game.m;
		if (Game.buyMulti <= 100 && buyAmount > Game.buyMulti) {
			buyAmount = Game.buyMulti;
		}

		if ((buyAmount <= 0))
			Message.NotEnoughGold();
		else {
			long cost = buyAmount * Game.m;
			Confirm.Validate("Do you Want To Buy " + buyAmount + " Diamonds This Will Cost You " + Game.FancyNumbers(cost) + " Gold Pieces ?", 
				() => {
					Game.SetGold(-cost);
					Game.SetDiamond(buyAmount);
				});
		}
	}


}
