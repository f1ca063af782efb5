/*
 * Lists every warehouse stock as a row with its sprite and current amount: nine raw resources,
 * eight made goods and three imports. Each set has its own static array, indexed by the enum
 * value. Raw rows are shown as R.allowedResources says, made-goods rows start hidden, and import
 * rows are shown only for goods the Dock has unlocked.
 */
using UnityEngine;
using UnityEngine.UI;

public class Whouse : MonoBehaviour {
	public RectTransform content;
	public static RectTransform whouseRow;
	public static WhouseRow[] rows = new WhouseRow[9];
	public static WhouseRow[] mRows = new WhouseRow[8];
	public static WhouseRow[] iRows = new WhouseRow[3];

	void Start () {
		whouseRow = Resources.Load<RectTransform>("Prefabs/whouseRow");

		for (int i = 0 ; i < 9 ; ++i) {
			RawResourceType type = (RawResourceType) i;
			rows[i] = CreateRow(Game.GetResourceSprite(type), Game.warehouse.GetResource(type));
			rows[i].go.SetActive(R.allowedResources[i]);
		}

		for (int i = 0 ; i < 8 ; ++i) {
			MResourceType type = (MResourceType) i;
			mRows[i] = CreateRow(Game.GetResourceSprite(type), Game.warehouse.GetResource(type));
			mRows[i].gameObject.SetActive(false);
		}

		for (int i = 0 ; i < 3 ; ++i) {
			IResourceType type = (IResourceType) i;
			iRows[i] = CreateRow(Game.GetResourceSprite(type), Game.warehouse.GetResource(type));
			iRows[i].go.SetActive(Dock.current.importableGoods[i].unlocked);
		}
	}

	WhouseRow CreateRow (Sprite s, Resource r) {
		RectTransform newRow = Instantiate(whouseRow);
		newRow.SetParent(content);
		WhouseRow row = newRow.GetComponent<WhouseRow>();
		row.image.sprite = s;
		row.amountText.text = Game.FancyNumbers(r.amount);
		return row;
	}
}
