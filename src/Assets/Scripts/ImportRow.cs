/*
 * Row that shows one import good and sells its unlock. Unlock charges unlockCost in gold and
 * reveals the matching sell, warehouse and adjust rows at the same type index. It then offers the
 * next type's unlock, so goods unlock in type order.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImportRow : MonoBehaviour {

    public GameObject go;
    public GameObject unlockPanel;
    public Image image;
    public Text amountText;
    public Text unlockCostText;
    Import import;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Create(Import i)
    {
        import = i;
        amountText.text = Game.FancyNumbers(i.amount);
        image.sprite = Game.GetResourceSprite(i.type);
        go.SetActive(i.unlocked);
        unlockPanel.SetActive(false);
        if(!i.unlocked)
            unlockCostText.text = Game.FancyNumbers(i.unlockCost);
    }

    public void Unlock()
    {
        if(Game.gold >= import.unlockCost)
        {
            Game.SetGold(-import.unlockCost);
            import.unlocked = true;
            go.SetActive(true);
            unlockPanel.SetActive(false);
            int index = (int)import.type;
            Sell.iRows[index].go.SetActive(true);
            Whouse.iRows[index].go.SetActive(true);
            Dock.importAdjustRows[index].go.SetActive(true);

            // The last type has no successor to offer.
            if(index + 1 < Dock.importRows.Length)
                Dock.importRows[index + 1].Unlockable();
        }
        else
            Message.NotEnoughGold();
    }

    public void Unlockable()
    {
        unlockPanel.SetActive(true);
    }
}
