/*
 * Drives a CharacterController across the horizontal plane from the input axes each physics step.
 */
using UnityEngine;

public class MovementScript : MonoBehaviour
{

    CharacterController cc;

    public float speed = 10.0f;

    void Awake()
    {
        cc = GetComponent<CharacterController>();
    }

    void FixedUpdate()
    {
        Vector3 velocity = Vector3.zero;

        velocity.x = Input.GetAxis("Horizontal") * speed;
        velocity.z = Input.GetAxis("Vertical") * speed;

        // SimpleMove ignores the y component and applies gravity itself.
        cc.SimpleMove(velocity);
    }
}
