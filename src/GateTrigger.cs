/*
 * Opens the linked gate on trigger entry and closes it on exit.
 */
using UnityEngine;

public class GateTrigger : MonoBehaviour {

    public GateControl gate;

    void OnTriggerEnter()
    {
        gate.Open();
    }

    void OnTriggerExit()
    {
        gate.Close();
    }
}
