/*
 * Drives the detail panel for one selected workshop: selecting a row fills the panel, and
 * selecting it again closes it. A slider moves raw material from the warehouse into the workshop's
 * stock: OnTouch records the warehouse amount, OnSliderChange previews the transfer, and
 * RemoveTouch commits it and rechecks production. While touch is set, Workshop.Update leaves
 * stockText alone, so the preview stays visible.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorkshopUI : MonoBehaviour
{
    public GameObject topPanel;
    public GameObject bottomPanel;
    public Text countText;
    public Text rawMatRequiredText;
    public Text costText;
    public Text rawMatText;
    public Text stockText;
    public Text productionAmountText;
    public Image arrowImg;
    public Image rawMatImg;
    public Image rawMatImg2;
    public Image productionImg;
    public Slider slider;
    /// <summary>
    /// currentAmount is the pending transfer, and startAmount is the warehouse amount captured when
    /// the drag began.
    /// </summary>
    private long currentAmount;
    private long startAmount;

    public static Workshop selected;
    public static WorkshopUI current;

    void Start()
    {
        current = this;
    }

    void Update()
    {

    }

    public void SelectRow(Workshop w)
    {
        // The previous selection is cleared first; picking the same workshop again closes the
        // panel and leaves nothing selected.
        if (selected != null)
        {
            selected.selectedWorkshop = false;
            if (selected == w)
            {
                Reset();
                selected = null;
                return;
            }
        }

        w.selectedWorkshop = true;
        selected = w;

        // An idle workshop gets an empty progress arrow, because neither production path in
        // Workshop.Update touches it while idle.
        if (selected.count <= 0 || selected.stock < selected.requiredRawMat)
        {
            arrowImg.fillAmount = 0f;
        }

        topPanel.SetActive(true);
        bottomPanel.SetActive(true);

        productionAmountText.text = Game.FancyNumbers(selected.productionAmount);
        countText.text = "Count\n" + Game.FancyNumbers(selected.count);
        productionImg.sprite = Game.GetResourceSprite(selected.mType);

        rawMatImg.sprite = selected.GetRawMatSprite();
        rawMatImg2.sprite = rawMatImg.sprite;

        costText.text = Game.FancyNumbers(selected.cost);
        rawMatRequiredText.text = Game.FancyNumbers(selected.requiredRawMat);
        rawMatText.text = Game.FancyNumbers(selected.GetRawMatAmount());
        stockText.text = Game.FancyNumbers(selected.stock);
    }

    public void Reset()
    {
        topPanel.SetActive(false);
        bottomPanel.SetActive(false);
    }

    public void Buy()
    {
        selected.Buy();
    }

    public static bool touch;

    public void OnSliderChange()
    {
        if (touch)
        {
            if (startAmount >= 0)
            {
                // Example: startAmount 200 and slider 0.25 give 50, previewing 150 left in the
                // warehouse and stock raised by 50.
                currentAmount = (long)(startAmount * slider.value);
                rawMatText.text = Game.FancyNumbers(startAmount - currentAmount);
                stockText.text = Game.FancyNumbers(selected.stock + currentAmount);
            }
        }

    }

    public void OnTouch()
    {
        touch = true;
        startAmount = selected.GetRawMatAmount();
    }

    public void RemoveTouch()
    {
        touch = false;
        // The warehouse amount may have changed during the drag, so the transfer is capped at the
        // current amount.
        if (currentAmount > selected.GetRawMatAmount())
        {
            currentAmount = selected.GetRawMatAmount();
        }
        selected.stock += currentAmount;
        switch (selected.produceFromType)
        {
            case WorkshopProduceFrom.resource:
                Game.warehouse.Adjust(selected.rawMat, -currentAmount);
                break;
            case WorkshopProduceFrom.iResource:
                Game.warehouse.Adjust(selected.iTypeRaw, -currentAmount);
                break;
            case WorkshopProduceFrom.mResource:
                Game.warehouse.Adjust(selected.mTypeRaw, -currentAmount);
                break;
        }
        rawMatText.text = Game.FancyNumbers(selected.GetRawMatAmount());
        stockText.text = Game.FancyNumbers(selected.stock);
        // Clearing the pending amount and the slider keeps the next drag from starting with this
        // transfer.
        currentAmount = 0;
        slider.value = 0f;
        selected.CheckProduction();
    }
}
