/*
 * Drives one target lane. After Initialize, Update keeps at most one target alive and spawns a
 * clone of targetPrefab once the previous one has ended and a random wait has passed. Each new
 * target takes speed, curve and height from a random targetsPool entry. Hits are passed to
 * SHRManager with this lane's index.
 */
using UnityEngine;
using System.Collections.Generic;

public class SHRGenerator : MonoBehaviour
{

	public enum State 
	{ 
		NotStarted,
		Running 
	}

	public enum Type 
	{
		SingleTarget, 
		MultipleTargets 
	}

	public GameObject targetPrefab;

	public Transform startPoint;
	public Transform endPoint;

	public int lineIndex;

	public Type type = Type.SingleTarget;
	private State state = State.NotStarted;

	// Time Interval
	[Space(30)]
	[Header("Time Interval")]
	public float minTimeInterval;
	public float maxTimeInterval;

	

	public List<SHRTarget> curTargetsList;
	
	public List<SHRTargetInfo> targetsPool;

	[HideInInspector]
	public float speedCoeff;

	private float timeLastTargetAppear; // last time when target appeared
	private float curTimeInterval;

	void Start()
	{
	}

	/// <summary>
	/// Starts the line; called once its speedCoeff is set, so its first target runs at that speed.
	/// </summary>
	public void Initialize()
	{
		state = State.Running;
		curTargetsList = new List<SHRTarget>();
		timeLastTargetAppear = Time.time;
	}

	public void OnTargetHit(SHRTarget target)
	{
		target.hitInfo.lineIndex = lineIndex;
		SHRManager.Instance.OnTargetHit(target);
	}

	public void OnTargetReachedEnd(SHRTarget target)
	{
		// Restarts the wait from the moment the target ends. A hit target is not removed here and
		// stays in curTargetsList.
		curTargetsList.Remove(target);
		Destroy (target.gameObject);
		timeLastTargetAppear = Time.time;
	}
	
	/// <summary>
	/// Gets the interval in range [minTimeInterval, maxTimeInterval]
	/// </summary>
	/// <returns>The interval.</returns>
	float GetInterval()
	{
		return Random.Range(minTimeInterval, maxTimeInterval);
	}

	SHRTarget GenerateNextTarget()
	{
		var goTarget = Instantiate(targetPrefab);
		goTarget.transform.SetParent(targetPrefab.transform.parent);
		goTarget.transform.localScale = targetPrefab.transform.localScale;
		goTarget.transform.localEulerAngles = targetPrefab.transform.localEulerAngles;
		goTarget.transform.localPosition = targetPrefab.transform.localPosition;

		return goTarget.GetComponent<SHRTarget>();
	}

	void NotStarted() {

	}

	void Running()
	{
		float timeSinceLastTarget = Time.time - timeLastTargetAppear;

		// curTimeInterval starts at 0, so the first target appears on the first frame after
		// Initialize once time has advanced. The interval drawn here sets the gap after this
		// target ends: with 2 drawn and the end at t=10, the next spawn comes after t=12.
		if(curTargetsList.Count == 0 && timeSinceLastTarget > curTimeInterval)
		{
			curTimeInterval = GetInterval();

			SHRTarget newTarget = GenerateNextTarget();
			curTargetsList.Add(newTarget);

			
			// Integer Range excludes its maximum, so every pool index can be picked; the pool must
			// not be empty.
			SHRTargetInfo targetInfo = targetsPool[Random.Range(0, targetsPool.Count)];
			newTarget.speed = targetInfo.speed * speedCoeff;
			newTarget.speedCurve = targetInfo.speedCurve; 
			
			
			newTarget.heightOffset = Random.Range(0f, targetInfo.heightOffset);
			newTarget.gameObject.SetActive(true);
			newTarget.StartRunning();
		}
		
	}

	void Update ()
	{
		switch(state)
		{
		case State.NotStarted:
			NotStarted();
			break;
		case State.Running:
			Running();
			break;
		}
	}
}
