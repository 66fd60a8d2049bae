/*
 * Keeps an object moving between sparse position updates: moves made by other code become
 * keyframes, and between them the object continues along the last segment at that segment's speed.
 */
using UnityEngine;

public class MovementInterpolator : MonoBehaviour {
	private Vector3 prevPosition;
	private Vector3 prevAnimFramePos = Vector3.zero;
	private float prevFrameFixTime;
	private float curFrameFixTime;
	private Vector3 curAnimFramePos = Vector3.zero;
	private Vector3 curPosition;

	void Start () {
		this.prevPosition = transform.position;
		curAnimFramePos = transform.position;
		this.prevAnimFramePos = this.curPosition = transform.position;
		this.curFrameFixTime = Time.time;
	}

	// Update is called once per frame
	void Update () {
		if (Vector3.Distance(prevPosition, transform.position) > 0.0001f) {
			prevAnimFramePos = curAnimFramePos;
			curAnimFramePos = transform.position; 
			prevFrameFixTime = curFrameFixTime;
			curFrameFixTime = Time.time;
		} else {
			Vector3 span = curAnimFramePos - prevAnimFramePos;
			// Speed is segment length over the time between keyframes; e.g. 1 unit in 0.5 s gives
			// 2 units/s, or 0.04 units in a 0.02 s frame.
			float velocity = Mathf.Abs(span.magnitude / (curFrameFixTime - prevFrameFixTime));
			transform.position += span.normalized * velocity * Time.deltaTime;
		}
		// Recorded after extrapolating, so only moves made by other code count as new keyframes.
		prevPosition = transform.position;
	}
}
