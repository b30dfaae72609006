/*
 * Moves the object back and forth along its own x axis at a random speed, turning back when its
 * world z passes -1.8 or 2.5.
 */
using UnityEngine;

public class MoveLaser : MonoBehaviour {
private Transform Mitransform;

private bool GoDown;

private bool GoUp;

private int SpeedPlayer;
		public int PublicSpeed;
		public float MaxZ;
		public float MinZ;
		public int TipoMove;
		
		// Use this for initialization
		void Start () {
			
			GoDown = true;
			GoUp = false;
			Mitransform = transform;
			// Integer Random.Range excludes the top value: speed 5 gives 5 × 0.3 = 1.5 units per
			// second.
			PublicSpeed = Random.Range(3,10); 
			SpeedPlayer = Random.Range(3,10); 
			TipoMove = Random.Range(0,2);
			MaxZ = 0.2f;
			MinZ = -2.9f;
		
		}
		
		// Update is called once per frame
		void Update () {
		if(TipoMove == 0)
			{
		transform.Translate(PublicSpeed*Time.deltaTime* -0.3f, 0, 0);
			
			if(Mitransform.position.z <= -1.8f)
			{
				TipoMove = 1;
			}
			
			}
			
			
			// Not an else: a switch to 1 above also runs this block in the same frame.
			if(TipoMove == 1)
			{
			transform.Translate(PublicSpeed*Time.deltaTime* 0.3f, 0, 0);
			
			if(Mitransform.position.z >= 2.5f)
			{
				TipoMove = 0;
			}
			
			
			}
			
		  
		}
}
