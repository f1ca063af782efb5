/*
 * Builds the raw-resource panel. Static arrays indexed by resource type 0 to 8 hold unlock costs,
 * sale prices and which types are open, and one ResourceRow per type is created under content.
 * Start fills these tables before CreateRows, because each row's Create reads them.
 */
using UnityEngine;

public class R : MonoBehaviour {
	public RectTransform content;
	public RectTransform floatingContent;
	public static ResourceRow[] rows = new ResourceRow[9];
	public static RectTransform floatingText;
	public static RectTransform resourceRow;
	public static R current;
	public static bool[] allowedResources = new bool[9];
	public static int[] unlockCosts = new int[9];
	public static int[] prices = new int[9];
	public static int unlockable = -1;

	void Awake () {
		current = this;
	}

	void Start () {
		resourceRow = Resources.Load<RectTransform>("Prefabs/resourceRow");
		floatingText = Resources.Load<RectTransform>("Prefabs/floatingText");

    unlockCosts[0] = 1;
    unlockCosts[1] = 500;
    unlockCosts[2] = 5000;
    unlockCosts[3] = 30000;
    unlockCosts[4] = 100000;
    unlockCosts[5] = 250000;
    unlockCosts[6] = 500000;
    unlockCosts[7] = 750000;
    unlockCosts[8] = 1000000;

    prices[0] = 1;
    prices[1] = 3;
    prices[2] = 7;
    prices[3] = 9;
    prices[4] = 12;
    prices[5] = 15;
    prices[6] = 17;
    prices[7] = 20;
    prices[8] = 23;

    // On a first run only type 0 is open; otherwise allowedResources is left as it already stands.
    if (SaveManager.firstRun){
    	for (int i = 0 ; i < 9 ; ++i) {
	    	allowedResources[i] = i == 0;
	    }
    }

    CreateRows();

    // A first run offers type 1 for purchase; later runs offer the row stored in unlockable, if
    // there is one.
    if (SaveManager.firstRun) {
    	rows[1].Unlockable();
    } else {
    	if (unlockable != -1) {
	    	rows[unlockable].Unlockable();
	    }
    }
	}

	public void CreateRows () {
		for (int i = 0 ; i < 9 ; ++i) {
			RawResourceType type = (RawResourceType) i;
			RectTransform newRow = Instantiate(resourceRow);
			newRow.SetParent(content);
			ResourceRow row = newRow.GetComponent<ResourceRow>();
			row.Create(type);
			rows[i] = row;
		}
	}

	public void Save () {

	}

	public void Load () {

	}
}
