/*
 * Kill feed: SetLog clones the log prefab under the log transform, fills in both names, the weapon
 * icon and a headshot mark, and places the clone below the newest entry. Each MatchLogLabel waits
 * out its duration, then starts a fade-out animation. After fadeOutLength more seconds it asks the
 * controller to remove it, and AlignLog restacks the remaining labels downward from the prefab's
 * position. The labels list stays in insertion order, so the oldest entry is at the top.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class MatchLogLabel : MonoBehaviour
{
	public Text background;
	public Text field1;
	public Text field2;
	public Image backgroundMine;
	public Image imgWeapon;
	public Image imgHead;

	public float duration;
	[HideInInspector]
	public UI_MatchLogController logController;

	float startTime;
	bool isActivated;

	Animator animator;
	public float fadeOutLength;

	float fadeOutTime;

	public Color colorCT;
	public Color colorTR;

	bool isFadingOut;

	public void Activate()
	{
		startTime = Time.time;
		isActivated = true;
	}

	void Start()
	{
		animator = GetComponent<Animator> ();
		background = GetComponent<Text>();
	}

	public void SetInfo(PlayerInfo player1, PlayerInfo player2, int weaponNo, bool isHeadShot)
	{
		field1.text = player1.name;
		field1.color = (player1.side == PlayerSide.CT) ? colorCT : colorTR;
		field2.text = player2.name;
		field2.color = (player2.side == PlayerSide.CT) ? colorCT : colorTR;
		imgWeapon.sprite = PrefabContainer.instance.GetWeaponIcon (weaponNo);

		imgHead.enabled = isHeadShot;
		background.text = player1.name + player2.name;

		// The highlight is on only when the local player is the killer or the victim. It stays off
		// when there is no local player info.
		backgroundMine.enabled = false;
		if (GameController.instance.playerInfoLocal != null)
		{
			if (GameController.instance.playerInfoLocal.playerID == player1.playerID ||
				GameController.instance.playerInfoLocal.playerID == player2.playerID)
			{
				backgroundMine.enabled = true;
			}
		}
	}

	void Update()
	{
		// The fade-out starts once, after duration seconds, and the label is deleted fadeOutLength
		// seconds later. For example, duration 3 and fadeOutLength 0.5 remove the label about 3.5
		// seconds after Activate.
		if (isActivated) {
			// lifed out
			if (Time.time - startTime > duration  && !isFadingOut) {
				isFadingOut = true;
				animator.enabled = true;
				fadeOutTime = Time.time;
				animator.SetBool("IsToFadeOut", true);
			} else if (Time.time - fadeOutTime > fadeOutLength && isFadingOut) {
				logController.OnLogItemDelete(this);
			}
		}
	}
}

public class UI_MatchLogController : MonoBehaviour {

	public GameObject logPrefab;

	List<MatchLogLabel> labels;

	public float lineSpace_relative;

	public Transform matchLogTransform;

	float lineSpace_pixel;


	RectTransform rTransform_pref;

	void Awake()
	{

		DontDestroyOnLoad (this);

		// Computed once from the screen height. The placement code uses label height times
		// lineSpace_relative instead.
		lineSpace_pixel = Screen.height * lineSpace_relative;
	}

	void Start () {
		labels = new List<MatchLogLabel> ();
		rTransform_pref = logPrefab.GetComponent<RectTransform> ();
	}
	
	void Update () {
	
	}

	public void AddItem()
	{
		

	}

	public void AlignLog()
	{
		

		rTransform_pref = logPrefab.GetComponent<RectTransform> ();

		if (labels.Count > 0) {
			Vector3 prevLabelPosition = rTransform_pref.localPosition;
			RectTransform rTarget = labels[0].GetComponent<RectTransform>();

			rTarget.localPosition = prevLabelPosition;

			for (int i = 1; i < labels.Count; i ++) {
				AppLogger.Log(prevLabelPosition);

				rTarget = labels[i].GetComponent<RectTransform>();

				float curHeight = rTarget.sizeDelta.y;


				// Each label moves down from the previous one by its height plus that height times
				// lineSpace_relative. For example, height 30 and 0.2 give a step of 36.
				rTarget.localPosition = prevLabelPosition - new Vector3(0f, curHeight + curHeight * lineSpace_relative, 0f);

				prevLabelPosition = rTarget.localPosition;
			}
		}
	}

	public void OnLogItemDelete(MatchLogLabel label)
	{
		// The label is removed before AlignLog runs, so the labels left close the gap and the
		// first one moves to the prefab's position.
		labels.Remove(label);
		Destroy(label.gameObject);
		AlignLog();
	}

	// creates new message in log
	public void SetLog(PlayerInfo player1, PlayerInfo player2, int weaponNO, bool isHeadShot)
	{
		GameObject go = Instantiate(logPrefab, logPrefab.transform.position, logPrefab.transform.rotation);
		go.transform.SetParent(matchLogTransform, false);
		MatchLogLabel label = go.GetComponent<MatchLogLabel>();

		RectTransform rTarget = go.GetComponent<RectTransform>();

		rTarget.localScale = rTransform_pref.localScale;
		rTarget.anchorMax = rTransform_pref.anchorMax;
		rTarget.anchorMin = rTransform_pref.anchorMin;
		rTarget.position = rTransform_pref.position;


		label.gameObject.SetActive (true);

		label.SetInfo(player1, player2, weaponNO, isHeadShot);

		label.logController = this;
		if (labels.Count > 0) {
			MatchLogLabel prevLabel = labels[labels.Count -1];
			RectTransform rt = prevLabel.GetComponent<RectTransform>();

			float curHeight = rTarget.sizeDelta.y;

			// Placed relative to the newest existing label. The first label keeps the prefab's
			// world position set above.
			rTarget.localPosition = rt.localPosition - new Vector3(0f, curHeight + curHeight * lineSpace_relative, 0f);

		} else {
			label.Activate ();
		}

		labels.Add (label);

		label.Activate ();
	}
}
