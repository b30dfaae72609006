using UnityEngine;

/// <summary>
/// The gate that GateTrigger drives: Open takes it out of the way, Close puts it back.
/// </summary>
public class GateControl : MonoBehaviour {

	public void Open () {
		gameObject.SetActive(false);
	}

	public void Close () {
		gameObject.SetActive(true);
	}
}
