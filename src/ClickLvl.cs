/*
 * On click, calls MoverDe on ControlGlobal's ControlLvl when Tipo is 1 and MoverIz when it is 2;
 * other values do nothing.
 */
using UnityEngine;

public class ClickLvl : MonoBehaviour {

	public int Tipo;
	public ControlLvl DataControl;
	public GameObject Control;

	void Start () {
		Control = GameObject.Find("ControlGlobal");
		DataControl = Control.GetComponent<ControlLvl>();
	}

	void Update () {}

	void OnClick() {
		if(Tipo == 1){
			DataControl.MoverDe();
		}
		if(Tipo == 2){
			DataControl.MoverIz();
		}
	}
	
}
