/*
 * Builds the black market UI with one BlackMarketRow per configured Black boost and ticks every
 * boost timer each frame from a coroutine. It also persists the boosts through SaveManager and
 * sells diamonds for gold. Each Black holds its own timer and active flag, while its row owns the
 * UI and the effect of turning the boost on or off. Rows are stored in the static array under the
 * boost's no.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class BlackMarket : MonoBehaviour {
    public GameObject blackMarketPanel;
    public GameObject loadingPanel;
    public Image loadingImg;
    public static RectTransform blackMarketRow;

    public RectTransform generalRect;
    public List<Black> boosts;
    /// <summary>
    /// Indexed by Black.no, so every boost's no must be 0 or 1.
    /// </summary>
    public static BlackMarketRow[] rows = new BlackMarketRow[2];
    public static BlackMarket current;

    void Awake()
    {
        SaveManager.SignForLoad(Load);
        SaveManager.SignForSave(Save);
    }

    void Start()
    {
        current = this;
        blackMarketRow = Resources.Load<RectTransform>("Prefabs/blackMarketRow");
        foreach (Black b in boosts)
        {
            RectTransform rt = Instantiate(blackMarketRow);
            rt.SetParent(generalRect);
            BlackMarketRow r = rt.GetComponent<BlackMarketRow>();
            b.row = r;
            r.Create(b);
            rows[b.no] = r;
            // A boost restored with time left is re-applied without charging its cost again.
            if (!SaveManager.firstRun)
                if (b.timeLeft > 0)
                    r.Activate();
        }

        StartCoroutine("myUpdate");
    }

    IEnumerator myUpdate()
    {
        while (true)
        {
            foreach (Black b in boosts)
                b.Update();

            yield return null;
        }
    }

    public void Save()
    {
        foreach (Black b in boosts)
            b.Save();
    }

    public void Load()
    {
        foreach (Black b in boosts)
            b.Load();
    }

    public void OpenBlackMarket()
    {
        blackMarketPanel.gameObject.SetActive(true);
        loadingPanel.SetActive(false);
    }

    public void CloseBlackMarket()
    {
        blackMarketPanel.gameObject.SetActive(false);
    }

    public void BuyEmerald()
    {
        int x = Game.buyMulti;
        int tempX = x;
        // Repeats Game.buyMulti times, spending Game.m gold per diamond and stopping at the first
        // diamond it cannot afford. The message appears only when the multiplier is 100 or less.
        while (x > 0)
        {
            x--;
            if (Game.gold >= Game.m)
            {
                Game.SetGold(-Game.m);
                Game.SetDiamond(1);
            }
            else
            {
                if (tempX <= 100)
                    Message.NotEnoughGold();
                break;
            }
        }
    }
}

/// <summary>
/// Inspector data for one boost plus its live timer; row is linked in BlackMarket.Start before the
/// first Update.
/// </summary>
[System.Serializable]
public class Black
{
    public string name;
    public string info;
    public bool active;
    public int no;
    public float timeLeft;
    public float time;
    public int cost;
    public BlackMarketRow row;

    public void Update()
    {
        if (active)
        {
            // At zero, the row's Deactive removes the effect and clears active, so expiry is
            // handled once.
            if (timeLeft <= 0)
                row.Deactive();
            else
            {
                timeLeft -= Time.deltaTime;
                // The label is written only while it is visible.
                if (row.leftTimeText.gameObject.activeInHierarchy)
                    row.leftTimeText.text = Game.FloatToTime(timeLeft);
            }
        }
    }

    public void Save()
    {
        // Keys are the boost name plus a suffix, so boost names must be unique.
        string timeName = name + "timeLeft";
        string activeName = name + "Active";

        SaveManager.SaveFloat(timeName, timeLeft);
        SaveManager.SaveBool(activeName, active);
    }

    public void Load()
    {
        string timeName = name + "timeLeft";
        string activeName = name + "Active";

        timeLeft = SaveManager.LoadFloat(timeName, 0);
        active = SaveManager.LoadBool(activeName, false);
    }
}
