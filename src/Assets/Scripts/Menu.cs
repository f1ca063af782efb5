/*
 * Builds one ColorRow per entry of availableColors under colorContent, and recolours the
 * background on request. Start publishes this instance and the loaded row prefab through statics,
 * then starts the coroutine that makes the rows one frame apart.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Menu : MonoBehaviour {
    public Image background;
    public RectTransform colorContent;
    public Color[] availableColors;
    public static RectTransform colorRow;
    public static ColorRow[] rows;
    public static Menu current;
    public static int nextColor;

    void Start()
    {
        current = this;
        colorRow = Resources.Load<RectTransform>("Prefabs/colorRow");
        rows = new ColorRow[availableColors.Length];
        StartCoroutine("CreateColorRows");
    }

    // Each ColorRow reads nextColor in its own Start, on the frame after it is made.
    IEnumerator CreateColorRows()
    {
        for (int i = 0; i < availableColors.Length; i++)
        {
            nextColor = i;
            RectTransform rt = Instantiate(colorRow);
            rt.SetParent(colorContent);
            rows[i] = rt.GetComponent<ColorRow>();
            // Waiting a frame keeps nextColor at i until row i has read it. Without the wait,
            // every row would read the last index.
            yield return null;
        }
    }

    public void ChangeBackground(int i)
    {
        background.color = availableColors[i];
    }
}
