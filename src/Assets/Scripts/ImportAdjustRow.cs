/*
 * Slider row for how many units of one good each import brings. OnTouch records the free capacity
 * and the starting amount, and Update clamps the drag to that capacity every frame. RemoveTouch
 * commits the change to the shared Import and refreshes the dock labels.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImportAdjustRow : MonoBehaviour
{
    public GameObject go;
    public Image image;
    public Text amountText, priceText;
    public Slider slider;
    public bool touch;
    long room, startAmount, addAmount;
    public IResourceType type;
    Import import;

	// Use this for initialization
	void Start () {
	
	}

    public void Create(Import i)
    {
        image.sprite = Game.GetResourceSprite(i.type);
        import = i;
        slider.minValue = 0;
        slider.maxValue = Dock.current.maxImport;
        slider.value = i.amount;
        type = i.type;
        amountText.text = Game.FancyNumbers(i.amount);
        priceText.text = Game.FancyNumbers(i.importPrice);
        go.SetActive(i.unlocked);
    }

    public void OnValueChange()
    {

    }

    void Update()
    {
        if(touch)
        {
            // Increases are capped at the free room: capacity 60000 with 50000 in use leaves
            // 10000, so a drag from 4000 to 20000 ends at 14000. Decreases are bounded only by the
            // slider minimum of 0.
            addAmount = (int)(slider.value - startAmount);
            if (addAmount > room)
                addAmount = room;
            slider.value = startAmount + addAmount;
            amountText.text = Game.FancyNumbers(startAmount + addAmount);
        }
    }

    public void OnTouch()
    {
        touch = true;
        room = Dock.current.maxImport - Dock.current.currentImport;
        slider.minValue = 0;
        slider.maxValue = Dock.current.maxImport;
        startAmount = import.amount;
    }

    public void RemoveTouch()
    {
        touch = false;
        import.amount += addAmount;
        slider.value = import.amount;

        Dock.current.currentImportText.text = "Current Import" + "\n" + Game.FancyNumbers(Dock.current.currentImport);
        Dock.importRows[(int)import.type].amountText.text = Game.FancyNumbers(import.amount);
        Dock.current.importCostText.text = Game.FancyNumbers(Dock.current.importCost);
    }
}
