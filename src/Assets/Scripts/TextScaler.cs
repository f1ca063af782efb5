/*
 * Sets a Text's font size in proportion to its rect's height against refrenceHeight. This happens
 * once, on the first frame after OfflineSimulator.gameStarted. In test mode it instead logs the
 * height on right-click.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextScaler : MonoBehaviour {
	public int textSize;
	public float refrenceHeight;
	public RectTransform rect;
	public bool test;
	private bool setSize;

	void Start () {
		setSize = true;
		rect = GetComponent<RectTransform>();
	}

	void Update () {
		if (test) {
			if (Input.GetMouseButtonDown(1)) {
				Debug.Log("Test Scaler Ref. Rect Height : " + rect.rect.height);
			}
		}
		else if (setSize && OfflineSimulator.gameStarted) {
			setSize = false;
			SetTextSize();
		}
	}

	public void SetTextSize () {
		Text t = GetComponent<Text>();
		float size = textSize * rect.rect.height / refrenceHeight;
		// Rounds half up: 30 x 1000 / 1080 is about 27.8, which gives 28.
		if (Mathf.Abs(size - (int) size) >= 0.5f) {
			size = (int)size + 1;
		} else 
			size = (int)size;
		t.fontSize = (int)size; 
	}
}
