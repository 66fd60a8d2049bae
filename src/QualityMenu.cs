/*
 * Builds one button per quality level by cloning the hidden uiElement template under the same
 * parent. Each clone is labeled with its level name, and the current level is highlighted.
 * Clicking a button recolors only that button and applies the level named by its label.
 */
using UnityEngine;
using System.Collections.Generic;

public class QualityMenu : MonoBehaviour
{
	public GameObject uiElement;
	public Color selectedColor;

	private Color defaultColor;
	private List<GameObject> elements = new List<GameObject>();

	void Start()
	{
		uiElement.gameObject.SetActive(false);
		defaultColor = uiElement.GetComponent<UnityEngine.UI.Image>().color;
		string curName = Singleton<QualityManager>.Instance.GetCurrentName();
		foreach (string levelName in Singleton<QualityManager>.Instance.GetLevelNames())
		{
			GameObject element = Instantiate(uiElement.gameObject);
			element.transform.SetParent(uiElement.transform.parent);
			element.transform.localScale = uiElement.transform.localScale;
			element.transform.position = uiElement.transform.position;
			element.transform.rotation = uiElement.transform.rotation;
			element.SetActive(true);

			UnityEngine.UI.Text text = element.GetComponentInChildren<UnityEngine.UI.Text>();
			// A clone without a Text child is logged and left active, but unlabeled, unregistered
			// and without a click handler.
			if (text == null)
			{
				Log.Error("QualityMenu", "Can't find Text in uiElement");
			}
			else
			{
				text.text = levelName;
				elements.Add(element);
				UnityEngine.UI.Button button = element.GetComponent<UnityEngine.UI.Button>();
				button.onClick.AddListener(() => { Select(element); });

				if (curName.Equals(levelName))
				{
					element.GetComponent<UnityEngine.UI.Image>().color = selectedColor;
				}
			}
		}
	}

	private void Select(GameObject element)
	{
		UnSelectAll();
		// The level is chosen by the label text, so labels must match the manager's names exactly.
		string text = element.GetComponentInChildren<UnityEngine.UI.Text>().text;
		element.GetComponent<UnityEngine.UI.Image>().color = selectedColor;
		Singleton<QualityManager>.Instance.SetLevel(text);
	}

	private void UnSelectAll()
	{
		foreach (GameObject element in elements)
		{
			element.GetComponent<UnityEngine.UI.Image>().color = defaultColor;
		}
	}
}
