/*
 * Runs rewarded video ads through Unity Ads for two purposes: a plain reward of black currency
 * that is capped per cooldown window, and an uncapped random bonus sized from current worker
 * income. InitializeAdd starts the SDK, shows the loading panel and launches ShowAdWhenReady,
 * which spins the loading icon until an ad is ready or waitForAd seconds pass. AdCallBack then
 * pays out and clears the shared flags. The static randomBonus flag carries the chosen mode from
 * RandomBonus through the coroutine to the callback. The cooldown timer and the ad count persist
 * through SaveManager.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections;
using System.Collections.Generic;

public class Advert : MonoBehaviour {

    private bool testMode;

    /// <summary>
    /// Static and public; set just before Advertisement.Show and cleared in AdCallBack whatever the
    /// result.
    /// </summary>
    public static bool adPause;
    private string ID = "YOUR_UNITY_ADS_GAME_ID";
    private string rewardedZone = "rewardedVideoZone";

    /// <summary>
    /// Mode flag set by RandomBonus: it lifts the ad cap in ShowAdWhenReady and routes a finished
    /// ad to GetRandomBonus instead of the plain reward.
    /// </summary>
    private static bool randomBonus;

    private float waitForAdLeft;
    private float waitForAd = 10f;

    private int adBonus = 10;

    /// <summary>
    /// Length in seconds of the window in which at most maxAd plain ads count; Update resets
    /// adCount each time lastAdWatchedLeft runs out, so two ads are followed by a wait of up to
    /// 3600 s.
    /// </summary>
    private float lastAdWatched = 3600f;
    private float lastAdWatchedLeft;

    private int adCount;
    private int maxAd = 2;
    private long incomePerSec;


    void Awake()
    {
        // A first run has no save to load, so the cooldown starts full instead.
        if (!SaveManager.firstRun)
            SaveManager.SignForLoad(Load);
        else
            lastAdWatchedLeft = lastAdWatched;

        SaveManager.SignForSave(Save);
    }

    void Start () {
        // Game.offTime is subtracted from the restored timer; if that takes it to zero or below,
        // the next Update resets the ad count.
        if (!SaveManager.firstRun)
            lastAdWatchedLeft -= Game.offTime;
	}

    void Save()
    {
        SaveManager.SaveFloat("AdTimer", lastAdWatchedLeft);
        SaveManager.SaveInt("AdCount", adCount);
    }

    void Load()
    {
        lastAdWatchedLeft = SaveManager.LoadFloat("AdTimer", 0);
        adCount = SaveManager.LoadInt("AdCount", 0);
    }

    void Update()
    {
        if (lastAdWatchedLeft <= 0)
        {
            adCount = 0;
            lastAdWatchedLeft = lastAdWatched;
        }
        else
            lastAdWatchedLeft -= Time.deltaTime;
    }

    public void RandomBonus()
    {
        randomBonus = true;
        InitializeAdd();
        incomePerSec = 0;
        // Sums count * collectPower / speed over the nine worker rows whose R.allowedResources
        // entry is true, truncating each row; e.g. 4 workers with power 5 and speed 2 add 10 per
        // second.
        for (int i = 0; i < 9; i++)
            if (R.allowedResources[i])
            {
                Worker w = Workers.rows[i].w;
                incomePerSec += (long)(w.count * w.collectPower / w.speed);
            }
    }

    public void InitializeAdd()
    {
        Advertisement.Initialize(ID, testMode);
        waitForAdLeft = waitForAd;
        BlackMarket.current.loadingPanel.gameObject.SetActive(true);
        StartCoroutine(ShowAdWhenReady());
    }

    IEnumerator ShowAdWhenReady()
    {
        // After maxAd plain ads in this window no ad is shown: the spinner runs for the full wait
        // and then the failure message appears. Random bonus ads bypass this cap.
        if (adCount >= maxAd && !randomBonus)
        {
            while (waitForAdLeft > 0)
            {
                BlackMarket.current.loadingImg.transform.Rotate(new Vector3(0f, 0f, 180f) * Time.deltaTime);
                waitForAdLeft -= Time.deltaTime;
                yield return null;
            }

            BlackMarket.current.blackMarketPanel.SetActive(false);
            Message.Send("Advertisement Couldn't Loaded");
            yield break;
        }

        // Polls readiness once per frame against the same waitForAdLeft budget. On timeout it
        // closes the panel and clears the bonus mode, so a later plain ad is not paid as a bonus.
        while (!Advertisement.IsReady(rewardedZone))
        {
            BlackMarket.current.loadingImg.transform.Rotate(new Vector3(0f, 0f, 180f) * Time.deltaTime);
            waitForAdLeft -= Time.deltaTime;
            if (waitForAdLeft <= 0)
            {
                BlackMarket.current.blackMarketPanel.SetActive(false);
                Message.Send("Advertisement Couldn't Loaded");
                randomBonus = false;
                yield break;
            }
            yield return null;
        }

        var options = new ShowOptions { resultCallback = AdCallBack };
        adPause = true;
        // Only plain ads count toward the cap.
        if (!randomBonus)
            adCount++;
        Advertisement.Show(rewardedZone, options);
    }
    
    void AdCallBack(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                if (randomBonus)
                    GetRandomBonus();
                else
                {
                    Game.SetBlack(adBonus);
                    Message.SendImg("You Have Gained", Game.FancyNumbers(adBonus), Game.blackDiamond);
                }
                break;
            case ShowResult.Skipped:
                break;
            case ShowResult.Failed:
                break;
            default:
                break;
        }

        // Runs for every result, so skipped or failed ads also hide the loading panel and clear
        // both flags.
        BlackMarket.current.loadingPanel.SetActive(false);
        adPause = false;
        randomBonus = false;
    }

    public void GetRandomBonus()
    {
        float diamondOddsPercent = 10f;
        float priceOddsPercent = 25f;

        // Sizes the reward as five to six minutes of income; the int overload of Random.Range
        // excludes 360.
        int time = Random.Range(300, 360);

        // 10% chance of diamonds. Otherwise there is a 25% chance of a random unlocked import
        // good, and failing that a raw resource or gold.
        if (Game.Roll(diamondOddsPercent))
        {
            long amount = incomePerSec * time;
            long diamondAmount = amount/Game.m;//Convert to one million amount to emeralds.

            if (diamondAmount <= 5)
                diamondAmount = Random.Range(1, 6);//Range(Min Inclusive, Max Exclusive)

            Game.SetDiamond(diamondAmount);
            Message.SendImg("You Have Gained", Game.FancyNumbers(diamondAmount), Game.diamondSprite);
        }
        else if (Game.Roll(priceOddsPercent))
        {
            // Gathers the indexes of unlocked goods. IndexOf returns the first match, so each
            // Import entry must be a distinct object.
            List<int> indexes = new List<int>();
            foreach (Import im in Dock.current.importableGoods)
                if (im.unlocked)
                    indexes.Add(Dock.current.importableGoods.IndexOf(im));

            if (indexes.Count > 0)
            {
                int index = indexes[Random.Range(0, indexes.Count)];
                int price = Dock.current.importableGoods[index].sellPrice;
                if (Game.priceBuffActive)
                    price *= 2;
                // Converts the income over the period into units at the sell price: 1000/s * 300 s
                // / 50 gives 6000, and with the price buff the price doubles and the reward halves
                // to 3000.
                long amount = incomePerSec * time / price;
                IResourceType type = Dock.current.importableGoods[index].type;
                Game.warehouse.Adjust(type, amount);
                Message.SendImg("You Have Gained", Game.FancyNumbers(amount), Game.GetResourceSprite(type));
            }
            else RandomResourceBonus();
        }
        else RandomResourceBonus();
    }

    void RandomResourceBonus()
    {
        // With no income the proportional formulas would give zero, so a flat 5000 gold is paid
        // instead.
        if (incomePerSec <= 0)
        {
            Game.SetGold(5000);
            Message.SendImg("You Have Gained", Game.FancyNumbers(5000), Game.goldSprite);
            return;
        }

        // Index 9 of 0..9, one chance in ten, pays gold. Indexes 0..8 pick a raw resource and are
        // rerolled within 0..8 until R.allowedResources allows one.
        int index = Random.Range(0, 10);
        int time = Random.Range(300, 360);
        if (index < 9)
        {
            while (!R.allowedResources[index])
                index = Random.Range(0, 9);

            int price = R.prices[index];
            if (Game.priceBuffActive)
                price *= 2;
            // Uses the same valuation as the import bonus: income over the period divided by the
            // price, which is doubled while the buff is active.
            long amount = incomePerSec * time / price;

            Game.warehouse.Adjust((RawResourceType)index, amount);
            Message.SendImg("You Have Gained", Game.FancyNumbers(amount), Game.GetResourceSprite((RawResourceType)index));
        }
        else
        {
            long amount = incomePerSec * time;
            Game.SetGold(amount);
            Message.SendImg("You Have Gained", Game.FancyNumbers(amount), Game.goldSprite);
        }
    }
}
