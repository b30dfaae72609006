/*
 * Spins the first child about an axis given in this object's local space, and optionally spawns a
 * particle prefab at this object's origin aligned with that child.
 */
using UnityEngine;

public class FanControl : MonoBehaviour {

    public GameObject particleSystemPrefab;

    Transform child;
    public float speed = 1f;
    public Vector3 axis = Vector3.left;

    // Use this for initialization
    void Start()
    {
        // Rotate around child object
        child = transform.GetChild(0);

        if (particleSystemPrefab != null)
        {
            GameObject go = Instantiate(particleSystemPrefab) as GameObject;
            go.transform.parent = transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = child.localRotation;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Scaling by deltaTime keeps the spin rate independent of frame rate.
        child.RotateAround(transform.TransformDirection(axis), Time.deltaTime * speed);
    }
}
