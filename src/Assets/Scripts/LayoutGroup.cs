/*
 * Sizes a GridLayoutGroup's cells by dividing the parent's rect, or this object's own when
 * selfCalculate is set, into width columns and height rows, and toggles the grid and a
 * ContentSizeFitter on the same object. Open initializes on demand, then one frame later aligns
 * the content's top with the parent's top when there are more children than rows.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LayoutGroup : MonoBehaviour 
{

	public float height,width;
	public bool activeGrid;
	public bool verticalFit,horizontalFit;
	RectTransform parent,myRect;
	GridLayoutGroup grid;
	ContentSizeFitter csf;

	bool initialized;

	public bool selfCalculate;
	/// <summary>
	/// Cell width for the chosen rect: a 600-wide parent with width 3 gives 200.
	/// </summary>
	public float gridSizeX
	{
		get{
			if (!selfCalculate)
				return parent.rect.width/width;
			else
				return myRect.rect.width/width;
		}
	}
	public float gridSizeY
	{
		get{
			if (!selfCalculate)
				return parent.rect.height/height;
			else
				return myRect.rect.height/height;
		}
	}

	void Start()
	{
		Initialize ();
	}

	void Initialize()
	{
		initialized = true;
		myRect = GetComponent<RectTransform> ();
		// Requires a GridLayoutGroup on this object and a RectTransform parent; a
		// ContentSizeFitter is needed when either fit flag is set.
		parent = transform.parent.GetComponent<RectTransform>();
		grid = GetComponent<GridLayoutGroup> ();
		csf = GetComponent<ContentSizeFitter>();
		if (activeGrid)
			grid.enabled = true;

		if (!selfCalculate)
			grid.cellSize = new Vector2 (parent.rect.width / width, parent.rect.height / height);
		else
			grid.cellSize = new Vector2 (myRect.rect.width / width, myRect.rect.height / height);

		if (verticalFit)
			csf.verticalFit = ContentSizeFitter.FitMode.PreferredSize;
		if (horizontalFit)
			csf.horizontalFit = ContentSizeFitter.FitMode.PreferredSize;
	}

	void Update()
	{

	}

	public void Open()
	{
		if (!initialized)
		{
			initialized = true;
			Initialize ();
		}
		StartCoroutine ("op");
	}

	IEnumerator op()
	{
		// Waits a frame so the layout has applied its sizes before myRect is read.
		yield return null;
		if (transform.childCount > height)
		{
			if (parent == null)
				yield break;
			if (selfCalculate)
				yield break;
			// Parent centre plus half its height is its top edge when its pivot is centred; the
			// content is moved so its own top sits there.
			float scrollRectTop = parent.transform.position.y + parent.rect.height / 2;
			transform.position = new Vector3 (myRect.position.x, scrollRectTop - myRect.rect.height / 2, 0);
		}
	}

	public void EnableGrid(bool b)
	{
		grid.enabled = b;
	}

	public void EnableCSF(bool b)
	{
		if (csf == null)
		{
			Debug.Log (gameObject.name);
			return;
		}
		if (b)
			csf.verticalFit = ContentSizeFitter.FitMode.PreferredSize;
		else
			csf.verticalFit = ContentSizeFitter.FitMode.Unconstrained;
	}

	public void RecalculateSize()
	{
		if (grid == null)
			return;
		if (!selfCalculate)
			grid.cellSize = new Vector2 (parent.rect.width / width, parent.rect.height / height);
		else
			grid.cellSize = new Vector2 (myRect.rect.width / width, myRect.rect.height / height);
	}

	public void Lock()
	{
		csf.enabled = false;
		grid.enabled = false;
	}

	public void Unlock()
	{
		if (csf != null)
			csf.enabled = true;
		if (grid != null)
			grid.enabled = true;
	}
}
