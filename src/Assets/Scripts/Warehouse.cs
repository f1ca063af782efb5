/*
 * Tracks how much of each raw, manufactured and imported resource is held, in three arrays indexed
 * by the enum value. Every Adjust goes through Change, which updates the stored Resource and, if
 * the warehouse row exists, that row's amount text. For raw and manufactured goods it then
 * refreshes the matching sell row, but only once Sell.ready is set.
 */
using UnityEngine;

public class Warehouse {
	private Resource[] resources = Create(9);
	private Resource[] mResources = Create(8);
	private Resource[] iResources = Create(3);

	/// <summary>
	/// Fills every slot with its own Resource, so GetResource never returns null for an index below
	/// the count.
	/// </summary>
	static Resource[] Create (int count) {
		Resource[] r = new Resource[count];
		for (int i = 0 ; i < count ; ++i)
			r[i] = new Resource();
		return r;
	}

	public Resource GetResource (RawResourceType type) {
		return resources[(int) type];
	}

	public Resource GetResource (MResourceType type) {
		return mResources[(int) type];
	}

	public Resource GetResource (IResourceType type) {
		return iResources[(int) type];
	}

	/// <summary>
	/// The amount is added as given, so a negative amount removes stock.
	/// </summary>
	public void Adjust (RawResourceType type, long amount) {
		Change(Whouse.rows[(int) type], resources[(int) type], amount);
		if (Sell.ready)
			Sell.rows[(int) type].UpdateAmount();
	}

	public void Adjust (MResourceType type, long amount) {
		Change(Whouse.mRows[(int) type], mResources[(int) type], amount);
		if (Sell.ready)
			Sell.mRows[(int) type].UpdateAmountM();
	}

	/// <summary>
	/// Imported goods have no sell row to refresh.
	/// </summary>
	public void Adjust (IResourceType type, long amount) {
		Change(Whouse.iRows[(int) type], iResources[(int) type], amount);
	}

	// Game.Load adjusts before the warehouse rows exist.
	static void Change (WhouseRow row, Resource r, long amount) {
		r.amount += amount;
		if (row != null)
			row.amountText.text = Game.FancyNumbers(r.amount);
	}
}
