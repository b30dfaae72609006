/*
 * On click, calls ChangeWeapon with TipoBoton on the MiPlayer of the Player-tagged object found in
 * Start.
 */
using UnityEngine;

public class ClickEvent : MonoBehaviour {

	public int TipoBoton;

	public GameObject Plyer;
	public MiPlayer DataPlayer;

	void Start () {
		Plyer = GameObject.FindGameObjectWithTag("Player");
		DataPlayer = Plyer.GetComponent<MiPlayer>();
	}

	void Update () {}

	void OnClick() {
		DataPlayer.ChangeWeapon(TipoBoton);
	}
}
