/*
 * Moves a floating label upward each frame and destroys it when its lifetime runs out. A Create
 * method sets the sprite, text, base speed and lifetime right after instantiation. Start, which
 * runs before the first Update, then scales that speed to the screen height.
 */
using UnityEngine;
using UnityEngine.UI;

public class Floating : MonoBehaviour {

    public Text amountText;
    public Image image;
    float speed = 60, refSpeed = 60, refHeight = 583;
    float deleteTime = 0.6f;

    void Start()
    {
        // Scales against a 583-pixel reference height, e.g. refSpeed 15 on a 1166-pixel screen
        // gives 30 units per second.
        speed = refSpeed * Screen.height / refHeight;
    }

    void Update () {
        if(deleteTime <= 0)
            Destroy(gameObject);
        else
        {
            deleteTime -= Time.deltaTime;
            transform.position = new Vector3(transform.position.x, transform.position.y + speed * Time.deltaTime, 0);
        }
	}

    public void CreateRawResource(RawResourceType type , string str) {
        refSpeed = 60;
        amountText.text = "+" + str;
        image.sprite = Game.GetResourceSprite(type);
    }

    public void CreateGold(Sprite s, string str) {
        refSpeed = 15;
        deleteTime = 1.2f;
        image.sprite = s;
        amountText.text = "+" + str;
    }

    public void CreateWorkshopFloat(Sprite s, string str) {
        refSpeed = 30;
        deleteTime = 0.7f;
        image.sprite = s;
        amountText.text = "+" + str;
    }
}
