/*
 * Moves the object back and forth along its own x axis at a random speed, turning back when its
 * world x passes -18.7 or -11.3.
 */
using UnityEngine;

public class MoveIndex : MonoBehaviour {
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
			// Integer Random.Range excludes the top value, so PublicSpeed is 3 to 9 and TipoMove
			// is 0 or 1.
			PublicSpeed = Random.Range(3,10); 
			SpeedPlayer = Random.Range(3,10); 
			TipoMove = Random.Range(0,2);
			MaxZ = -18f;
			MinZ = -11f;
		
		}
		
		// Update is called once per frame
		void Update () {
		if(TipoMove == 0)
			{
		transform.Translate(PublicSpeed*Time.deltaTime* -0.3f, 0, 0);
			
			if(Mitransform.position.x <= -18.7f)
			{
				TipoMove = 1;
			}
			
			}
			
			
			// Not an else: a switch to 1 in the block above also moves back in the same frame.
			if(TipoMove == 1)
			{
			transform.Translate(PublicSpeed*Time.deltaTime* 0.3f, 0, 0);
			
			if(Mitransform.position.x >= -11.3f)
			{
				TipoMove = 0;
			}
			
			
			}
			
		  
		}
}
