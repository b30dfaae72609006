/*
 * On click, loads the scene named SelectLvl.
 */
using UnityEngine;

public class ClickIndex : MonoBehaviour {

	void Start () {}

	void Update () {}

	void OnClick() {
		Application.LoadLevel("SelectLvl");
	}
}
