/*
 * Each frame copies the team counts from the match info onto two rows of eight player slots, one
 * per side. A slot is shown while its side still has players left to place, and its inner label is
 * lit only for the first curCT or curTR of those slots.
 */
using UnityEngine;

public class UI_IndicatorPlayerActivityController : MonoBehaviour
{

	[HideInInspector]
	public UI_IndicatorsController UI_indicator;
	public UI_IndicatorPlayerActivityLabel[] UI_CT_indicatorPlayerActivityLabel;
	public UI_IndicatorPlayerActivityLabel[] UI_TR_indicatorPlayerActivityLabel;

	MatchInfo mInfo;

	void Start()
	{

	}

	void Update()
	{
		// Keeps the last match info seen, so the slots keep their state if the controller or its
		// match info goes missing.
		if (UI_indicator.GC != null && UI_indicator.GC.matchInfo != null)
			mInfo = UI_indicator.GC.matchInfo;

		if (mInfo != null)
		{
			int CTleft = mInfo.CT;
			int TRleft = mInfo.TR;
			
			int curCT = mInfo.curCT;
			int curTR = mInfo.curTR;

			// Both label arrays need at least eight entries, and counts above eight are cut off.
			// For example, CT 5 and curCT 3 show slots 0 to 4 and light slots 0 to 2.
			for (int i = 0; i < 8; i++) {
				if (CTleft > 0) {
					CTleft -= 1;
					UI_CT_indicatorPlayerActivityLabel[i].gameObject.SetActive(true);
					
					if (curCT > 0)
					{
						curCT -= 1;
						UI_CT_indicatorPlayerActivityLabel[i].SetActive(true);
					} else
					{
						UI_CT_indicatorPlayerActivityLabel[i].SetActive(false);
					}

				} else {
					UI_CT_indicatorPlayerActivityLabel[i].gameObject.SetActive(false);
				}
				
				if (TRleft > 0) {
					TRleft -= 1;
					UI_TR_indicatorPlayerActivityLabel[i].gameObject.SetActive(true);

					if (curTR > 0)
					{
						curTR -= 1;
						UI_TR_indicatorPlayerActivityLabel[i].SetActive(true);
					} else
					{
						UI_TR_indicatorPlayerActivityLabel[i].SetActive(false);
					}

				} else {
					UI_TR_indicatorPlayerActivityLabel[i].gameObject.SetActive(false);
				}
			}
		}
	}
}
