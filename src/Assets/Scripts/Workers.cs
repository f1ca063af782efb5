/*
 * Each Worker pays collectPower × count units of its raw resource into the warehouse every speed
 * seconds. It counts speedLeft down by frame time and fills its row's bar in between. Workers
 * ticks every worker each frame and registers their Save and Load with SaveManager in Awake. Its
 * Start fills rows by resource type, which is the index Worker.Update uses to find its bar.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Worker {
	public string name;
	public RawResourceType type;
	public long count;
	public int collectPower;
	public int cost;
	public float speed;
	[System.NonSerialized]
	public float speedLeft;

	public void Update () {
		if (count > 0) {
			// Pays on the frame after the timer reaches zero, then restarts it. With speed 2, a
			// fresh hire pays at about 2.1 s, count × collectPower units at once, computed as int
			// × long.
			if (speedLeft <= 0) {
				speedLeft = speed;
				Game.warehouse.Adjust(type, collectPower * count);
			} else {
				speedLeft -= Time.deltaTime;
				if (Workers.rows[(int) type].fillImage.gameObject.activeInHierarchy)
					Workers.rows[(int) type].fillImage.fillAmount = 1 - speedLeft/speed;
			}
		}
	}

	// The black market's worker speed boost; the boosted speed is never saved.
	public void ActiveBoost () {
		speed /= 2;
	}

	public void DeactiveBoost () {
		speed *= 2;
	}

	public void Save () {
		SaveManager.SaveLong(name + "WorkerCount", count);
		SaveManager.SaveFloat(name + "WorkerSpeedLeft", speedLeft);
		SaveManager.SaveInt(name + "WorkerCollectPower", collectPower);
	}

	public void Load () {
		count = SaveManager.LoadLong(name + "WorkerCount", 0);
		speedLeft = SaveManager.LoadFloat(name + "WorkerSpeedLeft", 0);
		collectPower = SaveManager.LoadInt(name + "WorkerCollectPower", collectPower);
	}
}

public class Workers : MonoBehaviour {
	public RectTransform content;
	public List<Worker> workers;
	public static RectTransform workerRow;
	public static WorkerRow[] rows = new WorkerRow[9];

	void Awake () {
		SaveManager.SignForLoad(Load);
		SaveManager.SignForSave(Save);
	}

	void Start () {
		workerRow = Resources.Load<RectTransform>("Prefabs/workerRow");

		foreach (Worker w in workers) {
			RectTransform newRow = Instantiate(workerRow);
			newRow.SetParent(content);
			WorkerRow row = newRow.GetComponent<WorkerRow>();
			row.Create(w);
			rows[(int) w.type] = row;
			// On a new game speedLeft starts full, so the first payout after hiring waits a whole
			// speed rather than coming on the next frame.
			if (SaveManager.firstRun)
				w.speedLeft = w.speed;
		}
	}

	void Update () {
		foreach (Worker w in workers)
			w.Update();
	}

	public void Save () {
		foreach (Worker w in workers)
			w.Save();
	}

	public void Load () {
		foreach (Worker w in workers)
			w.Load();
	}
}
