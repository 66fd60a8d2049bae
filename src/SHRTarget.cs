/*
 * A target that slides along its generator's line and reports hits. StartRunning places it at the
 * generator's start point and raises the panel and collider by heightOffset. Update then moves it
 * toward the end point and tells the generator once it has passed it. OnHit scores the hit point
 * into hitInfo and passes the target to the generator.
 */
using UnityEngine;

public class SHRTarget : MonoBehaviour {


    public class HitInfo{
        public int circleNO =-1;
        public Vector2 dir = Vector2.zero;

        public int lineIndex = -1;
    }
    public enum State{
        NotStated,
        Running,
    }

    [System.Serializable]
    public class SHREdgePoints{
        public Transform center; // center point
        public Transform aim1;
        public Transform aim2;
        public Transform aim3;

        public Transform edge1;  // up
        public Transform edge2;  // bottom
        public Transform edge3;  // left
        public Transform edge4;  // right
    }

    private Animator animator;
	public float speed;
    public int lineNO;
    public AnimationCurve speedCurve;
    public Transform targetPanel;
    public SHRGenerator generator;
    [HideInInspector]
    public float heightOffset;


    public int itemNO;
    public HitInfo hitInfo;
    public SHREdgePoints edgepoints;
    private State state;

    private Vector3 direction = Vector3.zero; 
    private Vector3 sPos = Vector3.zero; 
    private Vector3 ePos = Vector3.zero;
    public void OnHit(Vector3 point){
        print("hit");

        GetComponent<Animator>().SetBool("fall",true);
        Vector3 center = edgepoints.center.position;

        Vector3 aim1 = edgepoints.aim1.position;
        Vector3 aim2 = edgepoints.aim2.position;
        Vector3 aim3 = edgepoints.aim3.position;

        Vector3 edgeUP = edgepoints.edge1.position;
        Vector3 edgeBtm = edgepoints.edge2.position;
        Vector3 edgeLeft = edgepoints.edge3.position;
        Vector3 edgeRight = edgepoints.edge4.position;

        int circleNO = -1;
        // The ring is the first aim radius larger than the hit's distance from the center. With
        // aim radii 0.1, 0.2 and 0.3, a hit at 0.25 is circle 3 and one at 0.35 is circle 4.
        if (Vector3.Distance(center, aim1) > Vector3.Distance(center, point))
            circleNO = 1;
        else if (Vector3.Distance(center, aim2) > Vector3.Distance(center, point))
            circleNO = 2;
        else if (Vector3.Distance(center, aim3) > Vector3.Distance(center, point))
            circleNO = 3;
        else 
            circleNO = 4;

        float lineLenght = Vector3.Distance(edgeBtm,edgeLeft);
        // The offset is scaled by the distance from the bottom edge point to the left edge point,
        // and the z component is dropped.
        Vector3 normDirection = (point - center)/lineLenght;
        Vector2 dir = new Vector2(normDirection.x,normDirection.y);

        hitInfo.circleNO = circleNO;
        hitInfo.dir = dir;
        generator.OnTargetHit(this);
    }
	void Awake () {
        hitInfo = new HitInfo();
        // The generator must be assigned before Awake. The path is cached here, so later moves of
        // its start and end points are not followed.
        direction = (generator.endPoint.position - generator.startPoint.position).normalized;

        ePos = generator.endPoint.position;
        sPos = generator.startPoint.position;
	}
	void Start () {
	
	}
    public void StartRunning(){
        // The offsets add up, so each further call raises the panel and collider again by
        // heightOffset.
        targetPanel.localPosition+=new Vector3(0,heightOffset,0);
        GetComponent<BoxCollider>().center +=new Vector3(0,heightOffset,0);
        transform.position = generator.startPoint.position;
        state = State.Running;
    }
    void Running(){
        
        // Fraction of the path covered, 0 at the start and 1 at the end point, used as the speed
        // curve's input.
        float distance  = Vector3.Distance(sPos, transform.position) / Vector3.Distance(sPos, ePos);
        float mspeed = speed * speedCurve.Evaluate(distance);

        transform.position += direction * mspeed * Time.deltaTime;
        // The state stays Running, so while the target remains past the end this reports again on
        // each frame.
        if (Vector3.Distance(sPos, transform.position) > Vector3.Distance(sPos, ePos)){
            generator.OnTargetReachedEnd(this);

        }
    }
	void Update () {
        switch (state) {
            case State.NotStated:
                break;
            case State.Running:
                Running();
                break;
        }
	}
}
