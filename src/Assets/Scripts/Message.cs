/*
 * Shows short toast messages and image reward panels through one static current instance. Send
 * stores the text and sets a flag that Update turns into a fresh ShowAndFade run, which shows the
 * panel for a second and fades it out; SendImg opens the image panel and blocks text messages
 * until Close resets everything.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Message : MonoBehaviour 
{

	public GameObject imagePanel;
	public Image messagePanel;
	public Text text,heading,amount;
	public Image image;
	static string str;
	public static Message current;
	/// <summary>
	/// Set by static Send and consumed by Update, since starting a coroutine needs the instance.
	/// </summary>
	static bool startCo;
	static bool gainShowing;

	void Start () 
	{
		current = this;
	}

    void Initialize()
    {

    }

	public static void NotEnoughGold()
	{
		Send ("Not Enough Gold");
	}

	public static void NotEnoughFood()
	{
		Send ("Not Enough Food");
	}

	public static void NotEnoughDiamond()
	{
		Send ("Not Enough Diamond");
	}


	void Update () 
	{
		if (startCo)
		{
			startCo = false;
			StopCoroutine ("ShowAndFade");
			StartCoroutine ("ShowAndFade");
		}
	}

	public static void Send(string s)
	{
		// Text messages are dropped while an image panel is open.
		if (gainShowing)
			return;
		str = s;
		current.text.gameObject.SetActive(true);
		startCo = true;
		Color bg;
		Color txt;
		bg = current.messagePanel.color;
		txt = current.text.color;
		// Alpha is reset because a fade in progress may have lowered it.
		current.messagePanel.color = new Color (bg.r, bg.g, bg.b, 1);
		current.text.color = new Color (txt.r, txt.g, txt.b, 1);
	}

	public static void SendImg(string str1,string str2,Sprite sprite)
	{
		Color temp;
		temp = current.messagePanel.color;
		current.messagePanel.gameObject.SetActive(true);
		current.text.gameObject.SetActive(false);
		current.messagePanel.color = new Color (temp.r, temp.g, temp.b, 1);
		current.imagePanel.SetActive (true);
		gainShowing = true;
		current.heading.text = str1;
		current.amount.text = str2;
		current.image.sprite = sprite;
	}

	public void Close()
	{
		StopCoroutine ("ShowAndFade");
		Color bg;
		Color txt;
		bg = current.messagePanel.color;
		txt = current.text.color;
		current.messagePanel.gameObject.SetActive(false);
		current.messagePanel.color = new Color (bg.r, bg.g, bg.b, 1);
		current.text.color = new Color (txt.r, txt.g, txt.b, 1);
		if (gainShowing)
		{
			imagePanel.SetActive (false);
		}
		gainShowing = false;
	}

	IEnumerator ShowAndFade()
	{
		float timeStayOn = 1;
		// If a message is already showing, hiding it for 0.15 s makes the new one appear as a
		// separate flash.
		if (current.messagePanel.gameObject.activeSelf)
		{
			current.messagePanel.gameObject.SetActive(false);
			float wait = 0.15f;
			while (wait > 0)
			{
				wait -= Time.deltaTime;
				yield return null;
			}
		}
		current.text.text = str;
		current.messagePanel.gameObject.SetActive(true);
		while(timeStayOn > 0)
		{
			timeStayOn-=Time.deltaTime;
			yield return null;
		}
		float fadeOutTime = 0.3f;
		float fadeOutTimeLeft = 0.3f;
		Color c = current.messagePanel.color;
		Color textC = current.text.color;
		while(fadeOutTimeLeft > 0)
		{
			fadeOutTimeLeft -= Time.deltaTime;
			// Alpha follows the remaining time: 0.15 s left of 0.3 gives 0.5.
			float ft = fadeOutTimeLeft / fadeOutTime;
			current.messagePanel.color = new Color (c.r, c.g, c.b, ft);
			current.text.color = new Color (textC.r, textC.g, textC.b, ft);
			yield return null;
		}
		current.messagePanel.gameObject.SetActive(false);
		current.messagePanel.color = new Color (c.r, c.g, c.b,1);
		current.text.color = new Color (textC.r, textC.g, textC.b,1);
	}
}
