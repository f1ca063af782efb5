/*
 * Builds the nine worker upgrade rows and binds row i to the Worker held by Workers.rows[i], so
 * that array must be filled before this Start runs.
 */
using UnityEngine;

public class Upgrades : MonoBehaviour {
	public RectTransform content;
	public static RectTransform upgradeRow;
	public static UpgradeRow[] workerUpgradeRows = new UpgradeRow[9];

	void Start () {
		upgradeRow = Resources.Load<RectTransform>("Prefabs/upgradeRow");

		for (int i = 0 ; i < 9 ; ++i) {
			RectTransform newRow = Instantiate(upgradeRow);
			newRow.SetParent(content);
			UpgradeRow row = newRow.GetComponent<UpgradeRow>();
			row.Create(Workers.rows[i].w);
			workerUpgradeRows[i] = row;
		}
	}
}
