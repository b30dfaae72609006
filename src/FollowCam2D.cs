/*
 * Keeps the camera on the Player-tagged object, extraHeight above it and at z = -distance. Holding
 * LeftControl pulls back to five times the distance, and the player is looked up again whenever
 * the target is gone.
 */
using UnityEngine;

public class FollowCam2D : MonoBehaviour {	
	public Transform target;
	public GameObject Plyer;
	public float distance = 10.0f;
	public float extraHeight = 2.0f;
	
	private float origDist;
	
	void Start(){
	Plyer=GameObject.FindGameObjectWithTag("Player");
	target=Plyer.transform;
	origDist = distance;
	}

	// Update is called once per frame
	void FixedUpdate ()
	{
		if(target){
			
			if (Input.GetKey(KeyCode.LeftControl))
				distance = origDist*5;
			else
				distance = origDist;
			
			Vector3 wantedPosition = target.position + (Vector3.up * extraHeight);
			wantedPosition.z = -distance;
			
			// Closes a quarter of the remaining gap on each physics step.
			transform.position -= ( transform.position - wantedPosition ) * 0.25f;
		}else{

		Plyer=GameObject.FindGameObjectWithTag("Player");
		target=Plyer.transform;

		}
	}
	
	public void SetTarget(Transform inTarget){
	target = inTarget;
	}
}
