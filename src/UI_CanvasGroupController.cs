/*
 * Manages UI layers in which a smaller priority number ranks higher, and an active layer flagged
 * diableLessPriority hides every active layer ranked below it. Enable turns a layer on, hides it
 * again for each active blocking layer above it, and, if it blocks, hides and records the active
 * layers below. Disable turns a layer off and brings back each recorded layer whose hide count
 * falls to zero.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_CanvasGroupController : MonoBehaviour
{
	private enum GetType
	{
		priority,
		less,
		great
	}

	public List<UI_CanvasGroup> listCanvasGroup;

	private List<UI_CanvasGroup> GetList(int priority, GetType type)
	{
		List<UI_CanvasGroup> list = new List<UI_CanvasGroup>();

		for(int i = 0; i < listCanvasGroup.Count; i++)
		{
			// For priority 2, less selects priorities 3 and up and great selects 0 and 1.
			if(type == GetType.priority && listCanvasGroup[i].priority == priority ||
			   type == GetType.less && listCanvasGroup[i].priority > priority ||
			   type == GetType.great && listCanvasGroup[i].priority < priority)
			{list.Add(listCanvasGroup[i]);}
		}

		// Returns null rather than an empty list, so callers test for null.
		if(list.Count == 0)
		{return null;}

		return list;
	}

	void Awake()
	{
	
	}

	// Use this for initialization
	void Start ()
	{
	}

	/// <summary>
	/// Returns the first match; Enable and Disable use the result directly, so the type must be in
	/// the list.
	/// </summary>
	private UI_CanvasGroup GetItem(CanvasGroupType type)
	{
		for(int i = 0; i < listCanvasGroup.Count; i++)
		{
			if(listCanvasGroup[i].canvasType == type)
			{return listCanvasGroup[i];}
		}

		return null;
	}

	public void Enable(CanvasGroupType type)
	{
		UI_CanvasGroup item = GetItem(type);
		item.Enable();

		List<UI_CanvasGroup> list = GetList(item.priority, GetType.great);
		if(list != null)
		{
			for(int i = 0; i < list.Count; i++)
			{
				// Each active blocking layer above adds one to rankDisabled, so the item comes
				// back only after all of them are disabled.
				if(list[i].isActive && list[i].diableLessPriority)
				{
					item.Disable();
					item.rankDisabled++;
					list[i].AddDisabledCanvas(item);
				}
			}
		}

		if(item.diableLessPriority)
		{
			List<UI_CanvasGroup> lowerGroups = GetList(item.priority, GetType.less);
			if(lowerGroups != null)
			{
				for(int i = 0; i < lowerGroups.Count; i++)
				{
					if(lowerGroups[i].isActive)
					{
						lowerGroups[i].Disable();
						item.AddDisabledCanvas(lowerGroups[i]);
						lowerGroups[i].rankDisabled++;
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns false when another active blocking layer has an equal or larger priority number than
	/// prior.
	/// </summary>
	private bool IsOnlyPrior(UI_CanvasGroup prior)
	{
		for(int i = 0; i < listCanvasGroup.Count; i++)
		{
			UI_CanvasGroup item = listCanvasGroup[i];
			if(item.isActive &&  item.priority >= prior.priority && item.diableLessPriority && prior != item)
			{
				return false;
			}
		}

		return true;
	}

	public void Disable(CanvasGroupType type)
	{
		UI_CanvasGroup item = GetItem(type);
		item.Disable();

		if(item.diableLessPriority)
		{
			for(int i = 0; i < item.listDisabledCanvas.Count; i++)
			{
				UI_CanvasGroup dItem = item.listDisabledCanvas[i];
				// A layer hidden by several blockers stays hidden until the last one releases it.
				dItem.rankDisabled --;
				if(dItem.rankDisabled == 0)
				{
					AppLogger.Log ("enabling others");
					dItem.Enable();
				}
			}

			// Clearing keeps a later Enable of this layer from releasing the same layers twice.
			item.listDisabledCanvas.Clear();
		}
	}

	// Update is called once per frame
	void Update ()
	{
	}
}
