/*
 * Runs the dock: a one-time gold unlock, ships bought at rising cost, a gold-funded import budget
 * and a timed import that moves unlocked goods into the warehouse. Start builds an ImportAdjustRow
 * and an ImportRow for each Import, indexed by its type, and starts a coroutine that calls
 * MyUpdate every frame. While ships exist, the timer counts down importTime seconds and then calls
 * Import. Ship count sets the capacity, and each good's amount is set through its adjust row
 * within that capacity. The budget is filled by a slider drag from OnTouch to RemoveTouch.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class Dock : MonoBehaviour
{
    public GameObject mainPanel;
    public GameObject adjustPanel;
    public GameObject unlockPanel;

    public RectTransform importAdjustContent;
    public RectTransform importRowContent;

    public Text importTimeLeftText;
    public Text unlockCostText;
    public Text shipCountText;
    public Text shipCostText;
    public Text importCapaText;
    public Text currentImportText;
    public Text importCostText;

    public Text budgetText;

    public Slider slider;


    /// <summary>
    /// Not serialized, so the inspector cannot override these initial values.
    /// </summary>
    [System.NonSerialized]
    public int shipCapacity = 20000;
    [System.NonSerialized]
    public int shipCount;
    [System.NonSerialized]
    public long shipCost = 2000000;
    [System.NonSerialized]
    public long importBudget;

    public static bool dockUnlocked;

    public float importTimeLeft;

    long dockUnlockCost = 10000000;
    public float importTime = 3600f;
    public static Dock current;
    public List<Import> importableGoods;
    /// <summary>
    /// Both arrays hold three entries indexed by (int)Import.type, so import types must map to 0, 1
    /// and 2.
    /// </summary>
    public static ImportRow[] importRows = new ImportRow[3];
    public static ImportAdjustRow[] importAdjustRows = new ImportAdjustRow[3];
    public static RectTransform importAdjustRow, importRow;
    
    /// <summary>
    /// Counts only unlocked goods; a locked good keeps its amount but adds nothing here.
    /// </summary>
    public long currentImport
    {
        get
        {
            long amount = 0;
            foreach(Import r in importableGoods)
            {
                if (r.unlocked)
                    amount += r.amount;
            }
            return amount;
        }
    }
    
    /// <summary>
    /// Full price of one import: each unlocked good's amount times its importPrice, e.g. 400 at 5
    /// plus 100 at 20 gives 4000.
    /// </summary>
    public long importCost
    {
        get
        {
            long amount = 0;
            foreach (Import r in importableGoods)
                if(r.unlocked)
                    amount += r.amount * r.importPrice;
            return amount;
        }
    }

    /// <summary>
    /// Capacity grows linearly with ships, e.g. 3 ships carry 60000 units.
    /// </summary>
    public int maxImport
    {
        get
        {
            return shipCapacity * shipCount;
        }
    }

    void Awake()
    {
        SaveManager.SignForLoad(Load);
        SaveManager.SignForSave(Save);
    }

    void Start()
    {
        current = this;
        unlockCostText.text = Game.FancyNumbers(dockUnlockCost);
        importAdjustRow = Resources.Load<RectTransform>("Prefabs/importAdjustRow");
        importRow = Resources.Load<RectTransform>("Prefabs/importRow");
        int i = 0;
        foreach (Import import in importableGoods)
        {
            //Import Adjust Row
            RectTransform rt = Instantiate(importAdjustRow);
            rt.SetParent(importAdjustContent);
            ImportAdjustRow adjustRow = rt.GetComponent<ImportAdjustRow>();
            importAdjustRows[(int)import.type] = adjustRow;
            adjustRow.Create(import);

            //Import Row
            RectTransform rt2 = Instantiate(importRow);
            rt2.SetParent(importRowContent);
            ImportRow row = rt2.GetComponent<ImportRow>();
            importRows[(int)import.type] = row;
            row.Create(import);

            // Tracks one past the highest unlocked type. With types 0 and 1 unlocked it is 2, so
            // row 2 is offered; with all three it is 3 and no offer is made; with none it stays 0
            // and the first good is offered.
            if (import.unlocked)
                i = (int)import.type + 1;
        }

        // A first run has no save, so the import timer starts full.
        if(SaveManager.firstRun)
            importTimeLeft = importTime;

        if (i < importRows.Length)
            importRows[i].Unlockable();

        budgetText.text = Game.FancyNumbers(importBudget);
        shipCountText.text = Game.FancyNumbers(shipCount);

        shipCostText.text = Game.FancyNumbers(shipCost);

        // Without ships no import runs, so the countdown label is blanked.
        if (shipCount <= 0)
            importTimeLeftText.text = string.Empty;

        slider.value = 0;

        StartCoroutine("myUpdate");
    }

    IEnumerator myUpdate()
    {
        while (true)
        {
            MyUpdate();

            yield return null;
        }
    }

    public void Save()
    {
        string shipCountName = "ShipCount";
        string shipCostName = "ShipCost";
        string importTimeName = "ImportTimeLeft";
        string importBudgetName = "ImportBudget";
        string dockUnlockedName = "DockUnlocked";

        SaveManager.SaveInt(shipCountName, shipCount);
        SaveManager.SaveLong(shipCostName, shipCost);
        SaveManager.SaveFloat(importTimeName, importTimeLeft);
        SaveManager.SaveLong(importBudgetName, importBudget);
        SaveManager.SaveBool(dockUnlockedName, dockUnlocked);
        foreach (Import r in importableGoods)
            r.Save();
    }

    public void Load()
    {
        string shipCountName = "ShipCount";
        string shipCostName = "ShipCost";
        string importTimeName = "ImportTimeLeft";
        string importBudgetName = "ImportBudget";
        string dockUnlockedName = "DockUnlocked";

        shipCount = SaveManager.LoadInt(shipCountName, 0);
        shipCost = SaveManager.LoadLong(shipCostName, shipCost);
        importTimeLeft = SaveManager.LoadFloat(importTimeName, importTime);
        importBudget = SaveManager.LoadLong(importBudgetName, 0);
        dockUnlocked = SaveManager.LoadBool(dockUnlockedName, false);
        foreach (Import r in importableGoods)
            r.Load();
    }

    void MyUpdate()
    {
        // The timer runs only with at least one ship. On expiry it is reset before Import, so
        // exactly one import fires per period.
        if (shipCount > 0)
        {
            if (importTimeLeft <= 0)
            {
                importTimeLeft = importTime;
                Import();
            }
            else
            {
                importTimeLeft -= Time.deltaTime;
                if(importTimeLeftText.gameObject.activeInHierarchy)
                    importTimeLeftText.text = "Next Import : " + Game.FloatToTime(importTimeLeft);
            }
        }
    }

    public void Import()
    {
        // An empty budget imports nothing, and the timer has already restarted.
        if (importBudget <= 0)
            return;
        long tempCost = importCost;

        // When the budget covers everything, it pays the whole cost and delivers every unlocked
        // good's full amount.
        if (importBudget >= tempCost)
        {
            importBudget -= tempCost;
            budgetText.text = Game.FancyNumbers(importBudget);
            foreach (Import r in importableGoods)
                if (r.unlocked)
                    Game.warehouse.Adjust(r.type, r.amount);
        }
        else
        {
            // With a short budget, each good is scaled by budget/cost: 500 against 2000 gives 25%,
            // so 400 units at price 5 become 100 costing 500. Goods are paid in list order, and
            // once a scaled price no longer fits, the rest of the budget buys as many whole units
            // as it covers, possibly none.
            float x, y, percent;
            x = importBudget;
            y = tempCost;
            percent = (x * 100) / y;
            foreach (Import r in importableGoods)
            {
                if (r.unlocked)
                {
                    long tempAmount = (long)(r.amount * percent / 100);
                    long tempPrice = tempAmount * r.importPrice;
                    if (importBudget >= tempPrice)
                    {
                        importBudget -= tempPrice;
                        Game.warehouse.Adjust(r.type, tempAmount);
                    }
                    else
                    {
                        long _amount = importBudget / r.importPrice;
                        if (_amount > 0)
                        {
                            importBudget -= _amount * r.importPrice;
                            Game.warehouse.Adjust(r.type, _amount);
                        }
                    }
                }
            }
        }
        budgetText.text = Game.FancyNumbers(importBudget);
    }
    
    public void BuyShip()
    {
        int x = Game.buyMulti;
        int tempX = x;
        while (x > 0)
        {
            x--;
            if (Game.gold >= shipCost)
            {
                Game.SetGold(-shipCost);
                shipCount++;
                shipCountText.text = Game.FancyNumbers(shipCount);
                // Each ship raises the price by 25% in integer arithmetic: 2,000,000 then
                // 2,500,000 then 3,125,000.
                shipCost = shipCost * 125 / 100;
                shipCostText.text = Game.FancyNumbers(shipCost);
            }
            else
            {
                // Stops at the first ship it cannot afford; the message appears only for
                // multipliers of 100 or less.
                if (tempX <= 100)
                    Message.NotEnoughGold();
                break;
            }
        }
    }

    public void AdjustImport()
    {
        adjustPanel.SetActive(true);
        mainPanel.SetActive(false);
        importCapaText.text = "Import Capacity" + "\n" + Game.FancyNumbers(maxImport);
        currentImportText.text = "Current Import"+"\n"+Game.FancyNumbers(currentImport);
        importCostText.text = Game.FancyNumbers(importCost);
    }

    public void OpenDock()
    {
        adjustPanel.SetActive(false);
        mainPanel.SetActive(dockUnlocked);
        unlockPanel.SetActive(!dockUnlocked);
    }

    bool touch;
    long startGold, addToBudget;
    public void OnValueChange()
    {
        if(touch)
        {
            // During a drag, the pending addition is the slider value times the gold held when the
            // drag began. Nothing is spent until RemoveTouch.
            long mult = (long)(startGold * slider.value);
            addToBudget = mult;
            budgetText.text = "+" + Game.FancyNumbers(addToBudget);
        }
    }

    public void UnlockDock()
    {
        // Calls after the unlock do nothing and cost nothing.
        if (dockUnlocked)
            return;
        if (Game.gold >= dockUnlockCost)
        {
            Game.SetGold(-dockUnlockCost);
            dockUnlocked = true;
            unlockPanel.SetActive(false);
            mainPanel.SetActive(true);
        }
        else Message.NotEnoughGold();
    }

    public void OnTouch()
    {
        touch = true;
        // Gold is snapshotted at the start of the drag so the scale does not shift while the
        // slider moves.
        startGold = Game.gold;
    }

    public void RemoveTouch()
    {
        touch = false;
        slider.value = 0;
        // Gold may have changed during the drag, so the addition is clamped to the gold now held
        // before it moves into the budget.
        if(addToBudget > Game.gold)
            addToBudget = Game.gold;
        importBudget += addToBudget;
        Game.SetGold(-addToBudget);
        budgetText.text = Game.FancyNumbers(importBudget);
        addToBudget = 0;
    }
}

/// <summary>
/// One importable good as configured in the inspector. amount and unlocked are saved under keys
/// built from type, so each type may appear only once.
/// </summary>
[System.Serializable]
public class Import
{
    public IResourceType type;
    public long amount;
    public int importPrice;
    public int sellPrice;
    public int unlockCost;
    public bool unlocked;

    public void Save()
    {
        string amountName = type.ToString() + "amount";
        string unlockName = type.ToString() + "unlocked";

        SaveManager.SaveLong(amountName, amount);
        SaveManager.SaveBool(unlockName, unlocked);
    }

    public void Load()
    {
        string amountName = type.ToString() + "amount";
        string unlockName = type.ToString() + "unlocked";

        amount = SaveManager.LoadLong(amountName, 0);
        unlocked = SaveManager.LoadBool(unlockName, false);
    }
}
