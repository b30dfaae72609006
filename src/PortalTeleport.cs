/*
 * Moves a body that enters this trigger to the linked portal OtherEnd, rotating its position
 * offset, velocity and facing by the turn between the two portals. A rigidbody is replaced by a
 * copy at the exit, the original is destroyed, and the exit portal records the arriving collider
 * so it does not send it straight back.
 */
using UnityEngine;
using System.Collections.Generic;

public class PortalTeleport : MonoBehaviour
{
	public Transform OtherEnd;

    /// <summary>
    /// Colliders that just arrived here; each is skipped until it leaves the trigger.
    /// </summary>
    HashSet<Collider> colliding = new HashSet<Collider>();
	// Use this for initialization
	void Start()
	{
						
	}
	
	// Update is called once per frame
	void Update()
	{
	
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (!colliding.Contains(other) && other.gameObject.layer == 14)
		{
			Quaternion rotDiff = Quaternion.FromToRotation(
			transform.up,
			OtherEnd.up);
			
			// Turns this portal's down axis onto the exit's up axis: with up (0,1,0) here and
			// (1,0,0) at the exit, a fall of (0,-5,0) leaves as (5,0,0).
			Quaternion rotDiff2 = Quaternion.FromToRotation(
				-transform.up,
				OtherEnd.up);
			
			// The rotated entry offset, pushed 2 units out along the exit's up axis.
			Vector3 posOffset = OtherEnd.position + (rotDiff2 * (other.transform.position - this.transform.position)+(OtherEnd.transform.up*2));

			if(other.rigidbody != null)
			{
				 //copy
				   GameObject copy = (GameObject)GameObject.Instantiate(other.gameObject, posOffset, other.transform.localRotation);
				   copy.rigidbody.velocity=rotDiff2*other.rigidbody.velocity;
					copy.rigidbody.angularVelocity = other.rigidbody.angularVelocity;
				   //destroy original
				   other.gameObject.SetActive(false);
				   // SetActive(false) stops the original at once, since Destroy waits until the
				   // end of the frame.
				   GameObject.Destroy(other.gameObject);
				   //swap
				   other = copy.collider;
			}
		
			// Marks the arrival at the exit so its own OnTriggerEnter ignores it until
			// OnTriggerExit there.
			OtherEnd.GetComponent<PortalTeleport>().colliding.Add(other);
			other.transform.position = posOffset;
				
			Vector3 AuxRot = other.transform.forward;
			if( other.rigidbody == null)
			{
			// Bodies without a rigidbody have their facing turned by the same rotation.
			other.transform.LookAt(other.transform.position + rotDiff2 * AuxRot, OtherEnd.transform.forward);
			}

		}
	}
	
	void OnTriggerExit(Collider other)
	{
		colliding.Remove(other);
	}
}
