/*
 * On scene start, unless this is the first run, spends Game.offTime on the idle systems: worker
 * raw production, workshop conversion, transporter sales and dock imports, then shortens both
 * black market timers. Each step follows one pattern: finish the current cycle if the time covers
 * it, run as many whole cycles as fit, and take the remainder off the fresh cycle timer.
 * Production and sales split the offline span at the end of an active buff. gameStarted becomes
 * true after this catch-up, whether or not it ran.
 */
using UnityEngine;

public class OfflineSimulator : MonoBehaviour 
{
	public static bool gameStarted;
	void Start ()
	{
		if (!SaveManager.firstRun) {
			CalculateOffProduction ();
			CalculateOffMProduction ();
			CalculateOffSales ();
            OffImport(Game.offTime);
            // Timers are shortened last because the production and sales steps read the remaining
            // buff time first.
            BlackMarket.rows[0].b.timeLeft -= Game.offTime;
            BlackMarket.rows[1].b.timeLeft -= Game.offTime;
		}
		gameStarted = true;
	}

	void Update ()
	{
	}

    void CalculateOffProduction()
    {
        float off = Game.offTime;
        float prodBuffTime = BlackMarket.rows[1].b.timeLeft;
        if (prodBuffTime > 0)
        {
            // Example: off 500 with 200 s of buff left runs 200 s, calls Deactive, runs the other
            // 300 s, then calls Activate.
            if (prodBuffTime > off)
                OffProduction(off);
            else if (prodBuffTime <= off)
            {
                off -= prodBuffTime;
                OffProduction(prodBuffTime);
                BlackMarket.rows[1].Deactive();
                if (off > 0)
                    OffProduction(off);
                BlackMarket.rows[1].Activate();
            }
        }
        else
        {
            OffProduction(off);
        }
    }

    void OffProduction(float off)
    {
        for (int i = 0; i < 9; i++)
        {
            // Each worker gets the full offline time, not what earlier workers left.
            float tempOff = off;
            if (R.allowedResources[i])
            {
                Worker w = Workers.rows[i].w;
                if (w.count == 0)
                    continue;
                // Example: speed 10, speedLeft 3, off 25 pays once at 3 s, then div = 2 whole
                // cycles, leaving 2 s, so speedLeft ends at 8 after three payouts.
                if (w.speedLeft > tempOff)
                    w.speedLeft -= tempOff;
                else if (w.speedLeft <= tempOff)
                {
                    tempOff -= w.speedLeft;
                    w.speedLeft = 0;
                    Game.warehouse.Adjust(w.type,w.collectPower * w.count);
                    w.speedLeft = w.speed;
                    int div = (int)(tempOff / w.speed);
                    Game.warehouse.Adjust(w.type, w.collectPower  * w.count * div);
                    tempOff -= w.speed * div;
                    if (tempOff > 0)
                        w.speedLeft -= tempOff;
                }
            }
        }
    }

    void OffMProduction(float off)
    {
        for (int i = 0; i < 8; i++)
        {
            float tempOff = off;
            Workshop w = Workshops.rows[i].w;
            if (w.unlocked && w.count > 0)
            {
                // Timed path: only a producing workshop advances, and Produce finishes the pending
                // cycle.
                if(!w.calculateSecond)
                {
                    if (w.producing)
                    {
                        if (w.speedLeft > tempOff)
                            w.speedLeft -= tempOff;
                        else if (w.speedLeft <= tempOff)
                        {
                            tempOff -= w.speedLeft;
                            w.speedLeft = 0;
                            w.Produce();
                            if (w.producing)
                            {
                                int div = (int)(tempOff / w.speed);
                                // Output is limited by stock and kept to whole requiredRawMat
                                // units: requiredRawMat 5, count 2, div 3 wants 30; with stock 22
                                // it takes 20, leaves 2 and yields 4 times productionAmount.
                                long produced = div * w.requiredRawMat * w.count;
                                if (produced > w.stock)
                                    produced = w.stock;
                                long divHelp = produced / w.requiredRawMat;
                                produced = divHelp * w.requiredRawMat;
                                w.stock -= produced;
                                Game.warehouse.Adjust(w.mType, divHelp * w.productionAmount);
                                w.CheckProduction();
                                tempOff -= w.speed * divHelp;
                                if (w.producing && tempOff > 0)
                                {
                                    w.speedLeft -= tempOff;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // The untimed path applies the same stock-limited batch without a cycle timer.
                    long div = (int)(tempOff / w.speed);
                    long produced = w.count * w.requiredRawMat * div;
                    if (produced > w.stock) { produced = w.stock; }
                    long divHelp = produced / w.requiredRawMat;
                    produced = divHelp * w.requiredRawMat;
                    w.stock -= produced;
                    Game.warehouse.Adjust(w.mType, divHelp * w.productionAmount);
                }
            }
        }
    }

	void CalculateOffMProduction()
	{
        OffMProduction(Game.offTime);
	}

	void CalculateOffSales()
	{
        float tempOff = Game.offTime;
        if (Game.priceBuffActive)
        {
            // Example: 300 s offline with 120 s of price buff sells for 120 s, calls Deactive,
            // then sells for the other 180 s.
            float priceBuffTime = BlackMarket.rows[0].b.timeLeft;
            if (priceBuffTime > tempOff)
                Sell(tempOff);
            else if (priceBuffTime <= tempOff)
            {
                tempOff -= priceBuffTime;
                Sell(priceBuffTime);
                BlackMarket.rows[0].Deactive();
                if (tempOff > 0)
                    Sell(tempOff);
            }
        }
        else
        {
            Sell(tempOff);
        }
    }

    void Sell(float offT)
    {
        Transporter t = Transporters.rows[0].t;
        if (t.count > 0f)
        {
            if (t.speedLeft > offT)
                t.speedLeft -= offT;
            else if (t.speedLeft <= offT)
            {
                offT -= t.speedLeft;
                t.speedLeft = 0f;
                // Sell finishes the pending trip; SellTimes covers the whole trips that fit.
                t.Sell();
                int sellTime = (int)(offT / t.speed);
                t.SellTimes(sellTime);
                offT -= t.speed * sellTime;
                if (offT > 0f)
                    t.speedLeft -= offT;
            }
        }
    }

    void OffImport(float off)
    {
        if (Dock.current.shipCount > 0)
        {
            if (Dock.current.importTimeLeft > off)
                Dock.current.importTimeLeft -= off;
            else
            {
                off -= Dock.current.importTimeLeft;
                Dock.current.importTimeLeft = 0;
                Dock.current.Import();
                // Example: importTime 60, importTimeLeft 20, off 150 imports at 20 s, then 2 more
                // for 120 s, leaving 10 s, so importTimeLeft ends at 50.
                int div = (int)(off / Dock.current.importTime);
                int divH = div;
                while (div > 0)
                {
                    Dock.current.Import();
                    div--;
                }
                off -= Dock.current.importTime * divH;
                Dock.current.importTimeLeft = Dock.current.importTime;
                if (off > 0)
                    Dock.current.importTimeLeft -= off;
            }
        }
    }
}
