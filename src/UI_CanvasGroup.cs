/*
 * Wraps one CanvasGroup that UI_CanvasGroupController shows and hides as a layer. Enable makes it
 * visible and clickable at enabledAlpha; Disable sets disabledAlpha, blocks input and deactivates
 * the object when disableGO is set. The controller records here the lower layers this one hid and
 * counts in rankDisabled how many layers hide it.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_CanvasGroup : MonoBehaviour
{
	public CanvasGroup canvasGroup;
	public CanvasGroupType canvasType;

	public int priority;

	public float enabledAlpha;
	public float disabledAlpha;

	public bool disableGO;
	public bool diableLessPriority;

	public bool isActive;

	[HideInInspector]
	public List<UI_CanvasGroup> listDisabledCanvas;
	[HideInInspector]
	public int rankDisabled;

	public void AddDisabledCanvas(UI_CanvasGroup item)
	{
		if(listDisabledCanvas == null)
		{listDisabledCanvas = new List<UI_CanvasGroup>();}

		listDisabledCanvas.Add(item);
	}

	void Awake()
	{
		// Replaces any inspector assignment with the CanvasGroup on this object.
		canvasGroup = GetComponent<CanvasGroup>();
	}

	public void Enable()
	{
		isActive = true;

		gameObject.SetActive(true);
		canvasGroup.alpha = enabledAlpha;
		canvasGroup.blocksRaycasts = true;
		canvasGroup.interactable = true;
	}

	public void Disable()
	{
		isActive = false;
		
		canvasGroup.alpha = disabledAlpha;
		canvasGroup.blocksRaycasts = false;
		canvasGroup.interactable = false;
		gameObject.SetActive(!disableGO);
	}

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
