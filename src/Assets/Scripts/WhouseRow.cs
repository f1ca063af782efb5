/*
 * Holds one warehouse row's widgets; Warehouse writes each resource's amount into amountText.
 */
using UnityEngine;
using UnityEngine.UI;

public class WhouseRow : MonoBehaviour {
	public GameObject go;
	public Image image;
	public Text amountText;
}
