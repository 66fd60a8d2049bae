/*
 * Logs the time, current and press positions and pointer id on each pointer press over this
 * object, and shows the same text in a label.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class buttonTest : MonoBehaviour, IPointerDownHandler {

	public Text text;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void OnPointerDown(PointerEventData pointerData)
	{
		string s = "down " + Time.time + " pos " + pointerData.position + " ppos " + pointerData.pressPosition + " ppsos " + " id " + pointerData.pointerId;
		AppLogger.Log(s);
		text.text = s;
	}
}
