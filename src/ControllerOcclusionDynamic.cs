/*
 * Tells whether a position or a player can be seen from the camera by raycasting against the
 * Occluder_Dynamic layer only. IsVisibleToCamera samples five points on the player and reports
 * visible as soon as one ray is unblocked. Its point buffer is allocated in Start, so calls must
 * come after that.
 */
using UnityEngine;

public class ControllerOcclusionDynamic : MonoBehaviour {

	public static ControllerOcclusionDynamic instance;

	PlayerController[] listPlayer;

	void Awake()
	{
		instance = this;
	}

	// Use this for initialization
	void Start ()
	{
		points = new Vector3[5];

		GameObject[] players = GameObject.FindGameObjectsWithTag("player");
		listPlayer = new PlayerController[players.Length];
		for (int i = 0; i < listPlayer.Length; i++) {
			listPlayer[i] = players[i].GetComponent<PlayerController>();
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}


	public void InitializeOccluders()
	{
	}

	public bool IsObjectVisible(Vector3 pos)
	{
		return !IsRayHit(CameraController.instance.transform.position, pos);
	}


	bool IsRayHit(Vector3 startpoint,Vector3 endPoint )
	{
		LayerMask layer= (1 << LayerMask.NameToLayer("Occluder_Dynamic"));
		RaycastHit hit = new RaycastHit ();
		Vector3 dir =( endPoint-startpoint);
		
		// The ray length is capped at the segment length, so occluders beyond the target point are
		// ignored.
		float dist=  dir.magnitude;

		if (Physics.Raycast (startpoint, dir.normalized, out hit, dist, layer)) 
		{
			return true;
		}

		return false;    
	}


	Vector3[] points;


	public bool IsVisibleToCamera(PlayerController pController)
	{
		Transform camTr = CameraController.instance.transform;

		Vector3 toPlayer = (pController.transform.position - camTr.position).normalized;
		// The sideways axis is the camera-to-player direction turned 90 degrees about the camera's
		// up, so the ±0.6 side points spread across the view. The other samples sit at the head
		// (1.8) and feet (0.2) above the origin.
		Vector3 right = Quaternion.AngleAxis(90, camTr.up) * toPlayer;

		points[0] = pController.transform.position + Vector3.up * 0.9f;
		points[1] = pController.transform.position + Vector3.up * 0.9f + right * 0.6f;
		points[2] = pController.transform.position + Vector3.up * 0.9f - right * 0.6f;
		points[3] = pController.transform.position + Vector3.up * 1.8f;
		points[4] = pController.transform.position + Vector3.up * 0.2f;

		foreach(Vector3 p in points)
		{
			Vector3 camPos = CameraController.instance.transform.position;
			
			if(!IsRayHit(camPos, p))
				return true;
		}

		 
		return false;
	}
}
