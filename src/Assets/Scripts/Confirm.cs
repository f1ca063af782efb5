/*
 * Shared yes/no dialog: Validate fills in the text, stores the action and opens the panel. Yes
 * runs the action and then closes; No only closes.
 */
using UnityEngine;
using UnityEngine.UI;
public class Confirm : MonoBehaviour {
    public GameObject panel;
    public Text text;
    static Confirm current;


    System.Action act;

    void Start()
    {
        current = this;
    }

	void Update () {
	
	}

    /// <summary>
    /// Works through the instance set in Start, so it must not be called before that Start has run.
    /// </summary>
    public static void Validate(string s, System.Action a) {
        current.text.text = s;
        current.act = a;
        current.panel.gameObject.SetActive(true);
    }

    public void OnClickYes()
    {
        act();
        ClosePanel();
    }

    public void OnClickNo()
    {
        ClosePanel();
    }

    public void ClosePanel()
    {
        panel.gameObject.SetActive(false);
    }
}
