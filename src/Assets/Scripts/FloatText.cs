/*
 * Spawns instances of R.floatingText for three cases: raw resources, gold above the gold text, and
 * workshop resources in this object's content area. Each helper sizes the new instance, sets its
 * parent and position, and then calls the matching Floating.Create method, which sets the sprite,
 * text, speed and lifetime.
 */
using UnityEngine;
using UnityEngine.UI;

public class FloatText : MonoBehaviour {
    public RectTransform mResourceFloatContent;
    public static FloatText current;

    void Start()
    {
        current = this;
    }

    void Update () {
	
	}

    public static void FloatRawResource(RawResourceType type, string str, float top, Vector2 size,
        Vector3 startPos) {
        RectTransform rt = Instantiate(R.floatingText);
        rt.SetParent(R.current.floatingContent);
        // Width is 1.5 times the given width, e.g. 80 gives 120.
        rt.sizeDelta = new Vector2(size.x + size.x / 2, size.y);
        rt.GetComponent<Floating>().CreateRawResource(type, str);
        // Placed half the instance's own height above startPos.
        rt.position = new Vector3(startPos.x, startPos.y + rt.rect.height / 2, 0);
    }

    public static void FloatGold(string str)
    {
        RectTransform gPanel = Game.current.goldText.rectTransform;
        // Starts at the top edge of the gold text and is 1.5 times its width.
        float top = gPanel.position.y + (gPanel.rect.height / 2);
        RectTransform rt = Instantiate(R.floatingText);
        rt.sizeDelta = new Vector2(gPanel.rect.width + gPanel.rect.width / 2, gPanel.rect.height);
        rt.position = new Vector3(gPanel.position.x, top, 0);
        rt.SetParent(Game.current.goldPanel);
        rt.GetComponent<Floating>().CreateGold(Game.goldSprite, str);
    }

    public static void FloatMResource(MResourceType type, string str, Vector2 size,
        Vector3 startPos, GameObject parent) {
        RectTransform rt = Instantiate(R.floatingText);
        rt.SetParent(current.mResourceFloatContent);
        rt.sizeDelta = size;
        rt.position = new Vector3(startPos.x, startPos.y + rt.rect.height / 2, 0);

        rt.GetComponent<Floating>().CreateWorkshopFloat(Game.GetResourceSprite(type), str);
    }
}
