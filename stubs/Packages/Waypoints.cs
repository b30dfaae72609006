// Stand-in for the waypoint mover package the scripts use (not the package): while enabled, it moves
// its object through its waypoints, in order and round again, at speed units a second.
using System.Collections.Generic;
using UnityEngine;

public class iMove : MonoBehaviour {
	public List<Transform> waypoints = new List<Transform>();
	public float speed = 1;
	int next;

	void Update () {
		if (waypoints.Count == 0) return;
		Vector3 to = waypoints[next].position - transform.position;
		float step = speed * Time.deltaTime;
		if (to.magnitude <= step) {
			transform.position = waypoints[next].position;
			next = (next + 1) % waypoints.Count;
		}
		else {
			transform.position += to / to.magnitude * step;
		}
	}
}
