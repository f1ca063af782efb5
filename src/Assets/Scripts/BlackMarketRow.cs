/*
 * Displays one black market boost and switches its effect: no 0 sets the global price buff and no
 * 1 boosts all nine worker rows. Buy charges black currency and starts the timer. Activate
 * re-applies a restored boost without charging or resetting its time. Deactive, called by
 * Black.Update at expiry, reverses the effect and shows the buy panel again.
 */
using UnityEngine;
using UnityEngine.UI;

public class BlackMarketRow : MonoBehaviour {
    public GameObject buyPanel;
    public Text infoText;
    public Text leftTimeText;
    public Text costText;

    public Black b;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {


    }

    public void Create(Black _b)
    {
        b = _b;
        infoText.text = b.info;
        buyPanel.SetActive(!b.active);
        leftTimeText.gameObject.SetActive(b.active);
        costText.text = Game.FancyNumbers(b.cost);
    }

    public void Buy()
    {
        // Buying is refused while the boost is active, so an active boost cannot be restarted or
        // stacked.
        if (!b.active && Game.black >= b.cost)
        {
            Game.SetBlack(-b.cost);
            buyPanel.gameObject.SetActive(false);
            leftTimeText.gameObject.SetActive(true);
            b.timeLeft = b.time;
            if (b.no == 0)
                Game.priceBuffActive = true;
            else if(b.no == 1)
            {
                // Worker speed bonus
                for (int i = 0; i < 9; i++)
                    Workers.rows[i].w.ActiveBoost();
            }
            b.active = true;
        }
    }

    public void Activate()
    {
        b.active = true;
        buyPanel.gameObject.SetActive(false);
        leftTimeText.gameObject.SetActive(true);

        if (b.no == 0)
            Game.priceBuffActive = true;
        else if (b.no == 1)
        {
            // Worker speed bonus
            for (int i = 0; i < 9; i++)
                Workers.rows[i].w.ActiveBoost();
        }
    }

    public void Deactive()
    {
        //Price bonus.
        if (b.no == 0)
        {
            Game.priceBuffActive = false;
            // Sell.UpdateRows is called only after the flag is cleared, so it sees the buff as
            // off.
            Sell.UpdateRows();
        }
        else if (b.no == 1)
        {
            // Worker speed bonus
            for (int i = 0; i < 9; i++)
                Workers.rows[i].w.DeactiveBoost();
        }

        buyPanel.gameObject.SetActive(true);
        leftTimeText.gameObject.SetActive(false);
        b.active = false;
    }
}
