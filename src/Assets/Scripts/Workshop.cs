/*
 * Runs the workshops that turn stocked raw material into manufactured resources in the warehouse.
 * Workshops builds one UI row per configured Workshop at start, offers the next row for unlocking,
 * then ticks every workshop each frame from a coroutine and forwards save and load calls. Each
 * Workshop keeps its own stock, owned count and timers; Update consumes stock in cycles, adds
 * output through Game.warehouse.Adjust, and refreshes its row and, when selected, the shared
 * WorkshopUI panel. CheckProduction must rerun after count or stock changes, because the per-cycle
 * path reads its cached producing flag.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class Workshops : MonoBehaviour {

    public RectTransform content;
    public List<Workshop> workshops;
    public static RectTransform workshopRow;
    public static LayoutGroup lg;
    public static Workshops current;
    /// <summary>
    /// Indexed by (int)mType, so the eight slots line up with the eight MResourceType members
    /// before EnumCount.
    /// </summary>
    public static WorkshopRow[] rows = new WorkshopRow[8];

    void Awake()
    {
        current = this;
        SaveManager.SignForLoad(Load);
        SaveManager.SignForSave(Save);
    }

	void Start () 
    {
        workshopRow = Resources.Load<RectTransform>("Prefabs/workshopRow");
        lg = content.GetComponent<LayoutGroup>();
        int unlockCount = 0;
        foreach (Workshop w in workshops)
        {
            // no is the list position and indexes Whouse.mRows, while rows below is indexed by
            // mType.
            w.no = workshops.IndexOf(w);
            RectTransform rt = Instantiate(workshopRow);
            rt.SetParent(content);
            WorkshopRow wr = rt.GetComponent<WorkshopRow>();
            wr.Create(w);

            // speedLeft isn't serialized, so on a first run it starts at a full cycle; otherwise
            // it keeps the value it already has, such as the one Load restores.
            if (SaveManager.firstRun)
                w.speedLeft = w.speed;

            rows[(int)w.mType] = wr;
            w.row = wr;

            if (w.unlocked)
            {
                unlockCount++;
                Whouse.mRows[w.no].gameObject.SetActive(true);
            }
            
            // Cycles of 0.5 seconds or shorter take the batched one-second path in Update instead
            // of per-cycle timing.
            w.calculateSecond = w.speed <= 0.5f;
            w.CheckProduction();
        }

        if (SaveManager.firstRun) rows[0].Unlockable();

        // With k workshops unlocked, row k by mType index is offered next; with none unlocked the
        // first row is offered, and with all eight nothing is.
        if (unlockCount == 0)
            rows[0].Unlockable();
        else if (unlockCount < 8)
            rows[unlockCount].Unlockable();
        // Workshop is a plain serializable class, so its Update gets called from here once per
        // frame.
        StartCoroutine("myUpdate");
	}
	
    IEnumerator myUpdate()
    {
        while(true)
        {
            foreach (Workshop w in workshops)
            {
                w.Update();
            }
            yield return null;
        }
    }

    public void Save()
    {
        foreach (Workshop w in workshops)
        {
            w.Save();
        }
    }

    public void Load()
    {
        foreach (Workshop w in workshops)
        {
            w.Load();
        }
    }
}


/// <summary>
/// Inspector-configured production unit: produceFromType picks rawMat, iTypeRaw or mTypeRaw as
/// input, mType is the output; each cycle of speed seconds, every owned count turns requiredRawMat
/// units of stock into productionAmount output.
/// </summary>
[System.Serializable]
public class Workshop
{
    public string name;
    [System.NonSerialized]
    public int no;
    public WorkshopProduceFrom produceFromType;
    public RawResourceType rawMat;
    public IResourceType iTypeRaw;
    public MResourceType mTypeRaw;
    public MResourceType mType;
    public int requiredRawMat;
    public int productionAmount;
    public int price;
    public float speed;
    [System.NonSerialized]
    public float speedLeft;
    public long cost;
    public int count;
    public long stock;
    /// <summary>
    /// Length of the batched tick used when calculateSecond is set; secondLeft counts down toward
    /// zero from it.
    /// </summary>
    private float second = 1f;
    private float secondLeft = 1f;
    [System.NonSerialized]
    public WorkshopRow row;
    public bool producing;
    public bool unlocked;
    public int unlockCost;
    public bool calculateSecond;
    [System.NonSerialized]
    public bool selectedWorkshop;

    public void Update()
    {
        // With no owned workshop nothing runs, and the warning icon keeps its last state.
        if (count > 0)
            if (calculateSecond)
            {
                // The batched path checks stock directly each frame rather than the cached
                // producing flag.
                if (stock >= requiredRawMat)
                {
                    if (row.warningImg.activeSelf)
                        row.warningImg.SetActive(false);
                    if (secondLeft <= 0)
                    {
                        secondLeft = second;

                        // Example: speed 0.25 gives 4 cycles a second; count 3 and requiredRawMat
                        // 2 want 24 material, but stock 10 caps it, so 5 cycles run and 5 ×
                        // productionAmount is produced.
                        int actionCount = (int)(1 / speed);
                        long actionMaterial = count * requiredRawMat * actionCount;
                        if (actionMaterial > stock) actionMaterial = stock;
                        long actionCountFinal = actionMaterial / requiredRawMat;
                        FloatR(Game.FancyNumbers(actionCountFinal * productionAmount));

                        // Only whole cycles consume material, so any remainder smaller than
                        // requiredRawMat stays in stock.
                        actionMaterial = actionCountFinal * requiredRawMat;
                        stock -= actionMaterial;
                        Game.warehouse.Adjust(mType, actionCountFinal * productionAmount);
                        if (selectedWorkshop)
                        {
                            if (!WorkshopUI.touch) WorkshopUI.current.stockText.text = Game.FancyNumbers(stock);
                            if (WorkshopUI.current.arrowImg.gameObject.activeInHierarchy) WorkshopUI.current.arrowImg.fillAmount = 0f;
                        }
                        if (row.timeImg.gameObject.activeInHierarchy) row.timeImg.fillAmount = 0;
                    }
                    else
                    {
                        secondLeft -= Time.deltaTime;
                        if (selectedWorkshop)
                            if (WorkshopUI.current.arrowImg.gameObject.activeInHierarchy) WorkshopUI.current.arrowImg.fillAmount = 1f - (secondLeft / second);
                        if (row.timeImg.gameObject.activeInHierarchy) row.timeImg.fillAmount = 1f - (secondLeft / second);
                    }
                }
                else
                {
                    if (!row.warningImg.activeSelf)
                        row.warningImg.SetActive(true);
                }
            }
            else
            {
                // The per-cycle path relies on producing, which CheckProduction refreshes after
                // each completed cycle.
                if (producing)
                {
                    if (row.warningImg.activeSelf)
                        row.warningImg.SetActive(false);

                    if (speedLeft <= 0)
                    {
                        speedLeft = speed;
                        // Example: count 3, requiredRawMat 2, stock 5: 6 is capped to 5, giving 2
                        // cycles that use 4 and leave 1 in stock.
                        long action = count * requiredRawMat;
                        if (action > stock) action = stock;
                        long actionCount = action / requiredRawMat;
                        action = actionCount * requiredRawMat;
                        FloatR(Game.FancyNumbers(actionCount * productionAmount));
                        stock -= action;
                        Game.warehouse.Adjust(mType, actionCount * productionAmount);
                        if (selectedWorkshop)
                        {
                            if (!WorkshopUI.touch) WorkshopUI.current.stockText.text = Game.FancyNumbers(stock);
                            if (WorkshopUI.current.arrowImg.gameObject.activeInHierarchy) WorkshopUI.current.arrowImg.fillAmount = 0f;
                        }
                        if (row.timeImg.gameObject.activeInHierarchy) row.timeImg.fillAmount = 0;
                        CheckProduction();
                    }
                    else
                    {
                        speedLeft -= Time.deltaTime;
                        if (selectedWorkshop)
                            if (WorkshopUI.current.arrowImg.gameObject.activeInHierarchy) WorkshopUI.current.arrowImg.fillAmount = 1f - (speedLeft / speed);
                        if (row.timeImg.gameObject.activeInHierarchy) row.timeImg.fillAmount = 1f - (speedLeft / speed);
                    }
                }
                else
                {
                    if(!row.warningImg.activeSelf)
                        row.warningImg.SetActive(true);
                }
            }
    }

    /// <summary>
    /// Shows floating output text only while the row is visible, sized to the row image width by
    /// half its height and raised half the image height above its position.
    /// </summary>
    public void FloatR(string str)
    {
        if (row.go.activeInHierarchy)
        {
            Vector2 size = new Vector2(row.image.rectTransform.rect.width, row.image.rectTransform.rect.height / 2);
            RectTransform rt = row.image.rectTransform;
            Vector3 pos = new Vector3(rt.position.x, rt.position.y + rt.rect.height / 2, 0);

            FloatText.FloatMResource(mType, str, size, pos, row.go);
        }
    }

    /// <summary>
    /// Same consumption and output as one per-cycle tick, restarting the cycle timer but without
    /// floating text or UI refresh.
    /// </summary>
    public void Produce()
    {
        speedLeft = speed;
        long action = count * requiredRawMat;
        if (action > stock) action = stock;
        long actionCount = action / requiredRawMat;
        action = actionCount * requiredRawMat;
        stock -= action;
        Game.warehouse.Adjust(mType, actionCount * productionAmount);
        CheckProduction();
    }

    public void CheckProduction()
    {
        // Producing needs at least one owned workshop and enough stock for one input batch.
        producing = !(count <= 0) && !(stock < requiredRawMat);
    }

    public Sprite GetRawMatSprite()
    {
        switch (produceFromType)
        {
            case WorkshopProduceFrom.resource:
                return Game.GetResourceSprite(rawMat);
            case WorkshopProduceFrom.iResource:
                return Game.GetResourceSprite(iTypeRaw);
            case WorkshopProduceFrom.mResource:
                return Game.GetResourceSprite(mTypeRaw);
        }
        // Reached only for a produceFromType value outside the three declared members.
        return null;
    }

    public long GetRawMatAmount()
    {
        switch (produceFromType)
        {
            case WorkshopProduceFrom.resource:
                return Game.warehouse.GetResource(rawMat).amount;
            case WorkshopProduceFrom.iResource:
                return Game.warehouse.GetResource(iTypeRaw).amount;
            case WorkshopProduceFrom.mResource:
                return Game.warehouse.GetResource(mTypeRaw).amount;
        }
        return 0;
    }

    /// <summary>
    /// Makes up to Game.buyMulti purchases, each paying the current cost and raising it 10% rounded
    /// up, for example 100, 110, 121, 134; the loop stops at the first one that can't be afforded.
    /// </summary>
    public void Buy()
    {
        int multi = Game.buyMulti;
        int outerMulti = multi;
        while (multi > 0)
        {
            multi--;
            if (Game.diamond >= cost)
            {
                Game.SetDiamond(-cost);
                count++;
                WorkshopUI.current.countText.text = "Count\n" + Game.FancyNumbers(count);
                cost = (long)System.Math.Ceiling(cost * 110d / 100d);
                WorkshopUI.current.costText.text = Game.FancyNumbers(cost);
            }
            else
            {
                // The shortage message is shown only when the multiplier is 100 or less.
                if(outerMulti <= 100)
                    Message.Send("Not Enough Diamond");
                break;
            }
        }
        CheckProduction();
    }

    /// <summary>
    /// Keys are the workshop name plus a suffix, so workshop names must differ to keep separate
    /// save entries.
    /// </summary>
    public void Save()
    {
        string key = name + "Cost";
        string key2 = name + "Count";
        string key3 = name + "Stock";
        string key4 = name + "SpeedLeft";
        string key5 = name + "Unlock";
        string key6 = name + "Speed";

        SaveManager.SaveLong(key, cost);
        SaveManager.SaveInt(key2, count);
        SaveManager.SaveLong(key3, stock);
        SaveManager.SaveFloat(key4, speedLeft);
        SaveManager.SaveBool(key5, unlocked);
        SaveManager.SaveFloat(key6, speed);
    }

    public void Load()
    {
        string key = name + "Cost";
        string key2 = name + "Count";
        string key3 = name + "Stock";
        string key4 = name + "SpeedLeft";
        string key5 = name + "Unlock";
        string key6 = name + "Speed";

        // cost falls back to the configured starting cost; count and stock fall back to zero and
        // unlocked to false.
        cost = SaveManager.LoadLong(key, cost);
        count = SaveManager.LoadInt(key2, 0);
        stock = SaveManager.LoadLong(key3, 0);
        // speedLeft is read before speed, so its default is the configured speed, not the saved
        // one.
        speedLeft = SaveManager.LoadFloat(key4, speed);
        unlocked = SaveManager.LoadBool(key5, false);
        speed = SaveManager.LoadFloat(key6, speed);
    }
}
