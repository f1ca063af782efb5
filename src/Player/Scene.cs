// The scene, in C#: the prefabs, the components in their script execution order, and their inspector values.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

static class Scene {
	/// <summary>
	/// Maps each class to its single scene component, so Program resolves "Game.x" to the Game
	/// object; a repeated type overwrites the earlier entry.
	/// </summary>
	public static Dictionary<Type, Component> objects = new Dictionary<Type, Component>();

	public static void Load () {
		Resources.Register("Prefabs/floatingText", typeof(Floating));
		Type[] rows = { typeof(ResourceRow), typeof(SellRow), typeof(SellAllowRow), typeof(TransporterRow), typeof(ImportRow),
			typeof(ImportAdjustRow), typeof(BlackMarketRow), typeof(WhouseRow), typeof(WorkerRow), typeof(UpgradeRow), typeof(WorkshopRow), typeof(ColorRow) };
		// Each prefab path is the class name with a lowercase first letter, e.g. WorkshopRow
		// becomes Prefabs/workshopRow.
		foreach (Type row in rows)
			Resources.Register("Prefabs/" + char.ToLower(row.Name[0]) + row.Name.Substring(1), row);

		// Components are added in this order, which Engine.Frame follows for Start and Update;
		// each Awake runs as soon as its component is added.
		Add<SaveManager>();
		Game game = Add<Game>();
		Add<R>();
		Add<Message>();
		Add<Confirm>();
		Add<FloatText>();
		Add<WorkshopUI>();
		Dock dock = Add<Dock>();
		// Awake has already run, so it sees these fields unset; Start, on the first frame, sees
		// the values set here.
		dock.importTime = 60;
		dock.importableGoods = new List<Import> {
			new Import { type = IResourceType.honey, importPrice = 2, sellPrice = 4, unlockCost = 1000 },
			new Import { type = IResourceType.hemp, importPrice = 3, sellPrice = 6, unlockCost = 5000 },
			new Import { type = IResourceType.grape, importPrice = 5, sellPrice = 10, unlockCost = 20000 },
		};
		Add<Whouse>();
		List<Worker> workers = new List<Worker>();
		string[] names = { "Picker", "Lumberjack", "Mason", "Farmer", "Shepherd", "Collier", "Miner", "Hunter", "Tanner" };
		for (int i = 0 ; i < 9 ; ++i)
			workers.Add(new Worker { name = names[i], type = (RawResourceType) i, collectPower = 1, speed = 2 + i, cost = 10 << i });
		Add<Workers>().workers = workers;
		Add<Upgrades>();
		Workshops workshops = Add<Workshops>();
		workshops.workshops = new List<Workshop> {
			Workshop("Sawmill", MResourceType.plank, 2, 1, 0.5f, 100, WorkshopProduceFrom.resource, RawResourceType.wood),
			Workshop("Mill", MResourceType.flour, 3, 2, 3, 500, WorkshopProduceFrom.resource, RawResourceType.grain),
			Workshop("Loom", MResourceType.cloth, 5, 3, 4, 2000, WorkshopProduceFrom.resource, RawResourceType.wool),
			Workshop("Chandlery", MResourceType.candle, 8, 3, 4, 5000, WorkshopProduceFrom.iResource, iType: IResourceType.honey),
			Workshop("Foundry", MResourceType.ironBar, 12, 4, 5, 10000, WorkshopProduceFrom.resource, RawResourceType.iron),
			Workshop("Ropery", MResourceType.rope, 15, 4, 5, 20000, WorkshopProduceFrom.iResource, iType: IResourceType.hemp),
			Workshop("Bakery", MResourceType.pastry, 25, 5, 6, 50000, WorkshopProduceFrom.mResource, mType: MResourceType.flour),
			Workshop("Smithy", MResourceType.tools, 40, 5, 6, 100000, WorkshopProduceFrom.mResource, mType: MResourceType.ironBar),
		};
		// workshops.content already exists, because adding a component gives each of its unset
		// public component fields a child object; the grid is 2 wide and 4 high.
		LayoutGroup grid = Add<LayoutGroup>(workshops.content.gameObject);
		grid.gameObject.AddComponent<GridLayoutGroup>();
		grid.gameObject.AddComponent<ContentSizeFitter>();
		grid.activeGrid = true;
		grid.verticalFit = true;
		grid.width = 2;
		grid.height = 4;
		Add<Sell>();
		Add<Transporters>().transporters = new List<Transporter> {
			new Transporter { name = "Cart", power = 10, cost = 100, speed = 5 },
		};
		Add<BlackMarket>().boosts = new List<Black> {
			new Black { name = "PriceBoost", info = "Prices x2", no = 0, time = 600, cost = 10 },
			new Black { name = "WorkerBoost", info = "Workers x2 Speed", no = 1, time = 600, cost = 10 },
		};
		Add<Advert>();
		Add<Score>();
		Add<Menu>().availableColors = new[] {
			new Color(1, 1, 1, 1), new Color(0.9f, 0.8f, 0.6f, 1), new Color(0.5f, 0.7f, 0.9f, 1),
		};
		Add<OfflineSimulator>();
		// TextScaler goes on the gold text's own object rather than on a new one.
		TextScaler scaler = Add<TextScaler>(game.goldText.gameObject);
		scaler.textSize = 20;
		scaler.refrenceHeight = 50;
	}

	/// <summary>
	/// With no GameObject given, each component gets a new one named after its type.
	/// </summary>
	static T Add<T> (GameObject go = null) where T : MonoBehaviour {
		T c = (go ?? new GameObject(typeof(T).Name)).AddComponent<T>();
		objects[typeof(T)] = c;
		return c;
	}

	/// <summary>
	/// Every workshop makes 1 unit per batch at cost 1; the two sources not passed keep their
	/// enum's value 0.
	/// </summary>
	static Workshop Workshop (string name, MResourceType type, int price, int required, float speed, int unlockCost,
		WorkshopProduceFrom from, RawResourceType rawMat = 0, IResourceType iType = 0, MResourceType mType = 0) {
		return new Workshop { name = name, mType = type, price = price, requiredRawMat = required, productionAmount = 1,
			speed = speed, cost = 1, unlockCost = unlockCost, produceFromType = from, rawMat = rawMat, iTypeRaw = iType, mTypeRaw = mType };
	}
}
