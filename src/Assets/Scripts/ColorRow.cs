/*
 * Colour swatch that takes Menu.nextColor as its index on Start and shows that colour; clicking it
 * asks Menu to switch the background to that index.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorRow : MonoBehaviour {
    public Image img;
    int i;

	// Use this for initialization
	void Start () {
        i = Menu.nextColor;
        img.color = Menu.current.availableColors[i];
	}
	
	void Update () {
	
	}

    public void SetColor()
    {
        Menu.current.ChangeBackground(i);
    }
}
