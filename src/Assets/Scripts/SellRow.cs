/*
 * One sell-panel row for a raw, imported or manufactured good. myType, set by the Create overload,
 * picks which warehouse entry and price the row uses. The Write methods show stock and price,
 * doubled while the price buff is on, and size the slider to the stock. Dragging the slider
 * previews what stays in stock; releasing it sells the chosen amount for gold.
 */
using UnityEngine;
using UnityEngine.UI;

public class SellRow : MonoBehaviour {
	public GameObject go;
	public Text _amountText, priceText;
	public Slider slider;
	public Image image;

	private RawResourceType type;
	private MResourceType mType;
	private IResourceType iType;
	/// <summary>
	/// Ignored while the slider is held, so outside updates do not overwrite the drag preview.
	/// </summary>
	public string amountText {

		set {
			if (!touch) {
				_amountText.text = value;
			}
		}
	}
	private long price, amount;

	private bool touch = false;
	private long startAmount = 0;
	private long sellAmount = 0;

	SellRowType myType ;

	void Start () {
		
	}

	void Update () {

	}


	public void Create (RawResourceType t) {
		type = t;
		myType = SellRowType.r;
		image.sprite = Game.GetResourceSprite(t);
	}

	public void Create (MResourceType t) {
		myType = SellRowType.m;
		mType = t;
		image.sprite = Game.GetResourceSprite(t);
	}

	public void Create (IResourceType t) {
		go.SetActive(Dock.current.importableGoods[(int) t].unlocked);
		price = Dock.current.importableGoods[(int) t].sellPrice;
		myType = SellRowType.i;
		iType = t;
		image.sprite = Game.GetResourceSprite(t);
	}

	public void Write () {
		price = R.prices[(int) type];
		if (Game.priceBuffActive)
			price *= 2;
		amount = Game.warehouse.GetResource(type).amount;
		_amountText.text = Game.FancyNumbers(amount);
		priceText.text = Game.FancyNumbers(price);
		slider.minValue = 0;
		slider.maxValue = amount;
	}

	public void WriteI () {
		amount = Game.warehouse.GetResource(iType).amount;
		price = Dock.current.importableGoods[(int) iType].sellPrice;
		if (Game.priceBuffActive)
			price *= 2;
		_amountText.text = Game.FancyNumbers(amount);
		priceText.text = Game.FancyNumbers(price);
		slider.minValue = 0;
		slider.maxValue = amount;
	}

	public void WriteM () {
		go.SetActive(Workshops.rows[(int) mType].w.unlocked);
		price = Workshops.rows[(int) mType].w.price;
		if (Game.priceBuffActive)
			price *= 2;
		amount = Game.warehouse.GetResource(mType).amount;
		_amountText.text = Game.FancyNumbers(amount);
		priceText.text = Game.FancyNumbers(price);
		slider.minValue = 0;
		slider.maxValue = amount;
	}

	public void OnSlidierChange () {
		if (touch && amount > 0) {
			sellAmount = (int) slider.value;
			_amountText.text = Game.FancyNumbers(startAmount - sellAmount);
		}
	}

	public void TouchDown () {
		touch = true;
		// The stock is read again at press time, since it may have changed since the last Write.
		startAmount = GetResource().amount;
		slider.minValue = 0;
		slider.maxValue = startAmount;
	}

	public void TouchUp () {
		touch = false;
		long new_amount = GetResource().amount;
		// Stock can drop during the drag, so the sale is cut to what is left. Holding 100,
		// dragging to 40 while stock falls to 30 sells 30, which at price 7 pays 210 gold.
		if (sellAmount > new_amount)
			sellAmount = new_amount;
		Game.SetGold(price * sellAmount);
		if (price * sellAmount > 0)
			FloatText.FloatGold(Game.FancyNumbers(price * sellAmount));
		switch (myType) {
		case SellRowType.r:
			Game.warehouse.Adjust(type, -sellAmount);
			break;
		case SellRowType.m:
			Game.warehouse.Adjust(mType, -sellAmount);
			break;
		case SellRowType.i:
			Game.warehouse.Adjust(iType, -sellAmount);
			break;
		}
		// Reset, so a release without a new drag sells nothing.
		startAmount = 0;
		sellAmount = 0;
		amount = GetResource().amount;
		slider.value = 0;
	}

	/// <summary>
	/// Reads the raw type only; manufactured rows use UpdateAmountM.
	/// </summary>
	public void UpdateAmount () {
		if (touch)
			return;
		amount = Game.warehouse.GetResource(type).amount;
		_amountText.text = Game.FancyNumbers(amount);
	}

	public void UpdateAmountM () {
		if (touch)
			return;
		amount = Game.warehouse.GetResource(mType).amount;
		_amountText.text = Game.FancyNumbers(amount);
	}

	public Resource GetResource () {
		switch (myType) {
		case SellRowType.r:
			return Game.warehouse.GetResource(type);
		case SellRowType.m:
			return Game.warehouse.GetResource(mType);
		case SellRowType.i:
			return Game.warehouse.GetResource(iType);
		default:
			return null;
		}
	}
}
