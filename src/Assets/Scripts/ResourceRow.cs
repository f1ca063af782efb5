/*
 * One row of the raw-resource panel, showing either the tappable resource or, while locked, an
 * unlock button with its cost. Tapping an open row adds Game.tapPower of its type to the
 * warehouse. Buying the row spends gold, reveals that type in the warehouse, worker, transporter
 * and upgrade panels, and offers the next type for purchase.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResourceRow : MonoBehaviour {
	public Text unlockAmountText;
	public int cost;
	public RectTransform rect;
	public RectTransform unlockRect;
	public RawResourceType type;
	public Image timeImage;
	private RectTransform rowRect;
	public Image image;
	private bool unlocked;

	void Start () {

	}

	void Update () {

	}

	public void Create (RawResourceType t) {
		type = t;
		image.sprite = Game.GetResourceSprite(t);
		rect.gameObject.SetActive(R.allowedResources[(int) t]);
		unlockRect.gameObject.SetActive(false);
		unlocked = R.allowedResources[(int) t];
		cost = R.unlockCosts[(int) t];
		unlockAmountText.text = Game.FancyNumbers(cost);
		rowRect = GetComponent<RectTransform>();
	}

	public void Click () {
		if (unlocked) {
			FloatAmount(Game.tapPower);
			Game.warehouse.Adjust(type, Game.tapPower);
		}
	}

	float top;
	Vector2 size;
	public void FloatAmount (int i) {
		if (R.current.floatingContent.gameObject.activeInHierarchy) {
			// top is the row's position plus half its height. The floating text starts there, with
			// a box half the row's width and a third of its height.
			top = rowRect.position.y + rowRect.rect.height/2;
			size = new Vector2(rowRect.rect.width/2, rowRect.rect.height/3);
			Vector3 position = new Vector3(rowRect.position.x, top, 0);
			FloatText.FloatRawResource(type, Game.FancyNumbers(i), top, size, position);
		}
	}

	public void Unlock () {
		// Gold is checked first, so a failed purchase changes nothing.
		if (Game.gold < cost) {
			Message.NotEnoughGold();
			return;
		}
		Whouse.rows[(int) type].go.SetActive(true);
		Workers.rows[(int) type].go.SetActive(true);
		Game.SetGold(-cost);
		unlockRect.gameObject.SetActive(false);
		rect.gameObject.SetActive(true);
		unlocked = true;
		R.allowedResources[(int) type] = true;
		Transporters.rawSellAllowRows[(int) type].go.SetActive(true);
		// Buying type 8, the last one, offers nothing further.
		if (((int) type + 1 < 9)) {
			R.rows[(int) type+1].Unlockable();
		}
		Upgrades.workerUpgradeRows[(int) type].go.SetActive(true);
	}

	public void Unlockable () {
		unlockRect.gameObject.SetActive(true);
		rect.gameObject.SetActive(false);
	}
}
