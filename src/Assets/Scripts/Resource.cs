/*
 * Declares the resource categories a workshop can draw from or produce, the source and sell-row
 * selectors, and a Resource holder whose amount is a long count.
 */
using UnityEngine;

public enum ResourceType
{
	Berry,
	Wood,
    Grain,
	Grape,
	Wool,
    Stone,
	Coal,
	Copper,
	Leather,
	Meat,
	Iron,
	Beer,
	Wine,
	Cloth,
	Pastry,
	Cutlery,
    Tools,
    Weapons,
    Armors,
    /// <summary>
    /// Its integer value equals the number of members declared above it.
    /// </summary>
    EnumCount
};

public enum RawResourceType
{
	berry,
	wood,
	stone,
	grain,
	wool,
	coal,
	iron,
	meat,
	leather,
    EnumCount
}

public enum MResourceType
{
	plank,
	flour,
	cloth,
	candle,
	ironBar,
	rope,
    pastry,
    tools,
    EnumCount
}

public enum IResourceType
{
    honey,
    hemp,
    grape,
    EnumCount
}

public enum WorkshopProduceFrom
{
    resource,
    iResource,
    mResource
}

public enum SellRowType
{
    r,
    m,
    i,
};

public class Resource
{
	public long amount;
}
