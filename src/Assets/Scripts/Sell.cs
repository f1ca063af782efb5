/*
 * Builds the sell panel with one SellRow per raw, imported and manufactured type, in that order,
 * and refreshes the rows when the panel opens. ready turns true only once all 20 rows exist.
 */
using UnityEngine;

public class Sell : MonoBehaviour {
	public RectTransform content;
	public static RectTransform sellRow;
	public static SellRow[] rows = new SellRow[9];
	public static SellRow[] mRows = new SellRow[8];
	public static SellRow[] iRows = new SellRow[3];
	public static bool ready = false;

	void Start () {
		sellRow = Resources.Load<RectTransform>("Prefabs/sellRow");

		for (int i = 0 ; i < 9 ; ++i) {
			RectTransform newRow = Instantiate(sellRow);
			newRow.SetParent(content);
			SellRow row = newRow.GetComponent<SellRow>();
			RawResourceType type = (RawResourceType) i;
			rows[i] = row;
			row.Create(type);
		}

		for (int i = 0 ; i < 3 ; ++i) {
			RectTransform newRow = Instantiate(sellRow);
			newRow.SetParent(content);
			SellRow row = newRow.GetComponent<SellRow>();
			IResourceType type = (IResourceType) i;
			iRows[i] = row;
			row.Create(type);
		}

		for (int i = 0 ; i < 8 ; ++i) {
			RectTransform newRow = Instantiate(sellRow);
			newRow.SetParent(content);
			SellRow row = newRow.GetComponent<SellRow>();
			MResourceType type = (MResourceType) i;
			mRows[i] = row;
			row.Create(type);
		}

		ready = true;
	}

	void Update () {

	}

	public static void OpenSellPanel () {
		UpdateRows();
	}

	public static void UpdateRows () {
		for (int i = 0 ; i < 9 ; ++i) {
			// Raw rows stay hidden and unwritten until their type is unlocked. Imported rows keep
			// the visibility set in Create, and WriteM sets its own.
			rows[i].go.SetActive(R.allowedResources[i]);
			if (R.allowedResources[i]) {
				rows[i].Write();
			}
		}
		for (int i = 0 ; i < 3 ; ++i) {
			iRows[i].WriteI();
		}
		for (int i = 0 ; i < 8 ; ++i) {
			mRows[i].WriteM();
		}
	}
}
