/*
 * Shows one workshop in the workshop list, and handles buying it and selecting it. Create binds
 * the Workshop, shows the row only if it is already unlocked, and hides the unlock panel. Unlock
 * charges the gold and shows the row. It also reveals the warehouse row and transporter sell row
 * at the same index, then offers the next workshop for unlock.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorkshopRow : MonoBehaviour
{
    public GameObject go;
    public GameObject warningImg;
    public GameObject unlockPanel;
    public Image image;
    public Image timeImg;
    public Text unlockCostText;

    [System.NonSerialized]
    public Workshop w;

    public void Create(Workshop _w)
    {
        w = _w;
        image.sprite = Game.GetResourceSprite(w.mType);
        unlockCostText.text = Game.FancyNumbers(w.unlockCost);
        go.SetActive(w.unlocked);
        unlockPanel.SetActive(false);
    }

    public void Unlock()
    {
        // Uses >= so holding exactly the unlock cost is enough.
        if (Game.gold >= w.unlockCost)
        {
            Game.SetGold(-w.unlockCost);
            w.unlocked = true;
            go.SetActive(true);
            unlockPanel.SetActive(false);
            Whouse.mRows[w.no].gameObject.SetActive(true);
            Transporters.mSellAllowRows[w.no].go.SetActive(true);

            // Bounds check, so unlocking the last workshop offers nothing further.
            if (w.no + 1 < Workshops.rows.Length)
                Workshops.rows[w.no + 1].Unlockable();
        }
        else
            Message.NotEnoughGold();
    }

    public void Unlockable()
    {
        unlockPanel.SetActive(true);
    }

    public void Select()
    {
        WorkshopUI.current.SelectRow(w);
    }
}
