using UnityEngine;

public class ActivePlataform : MonoBehaviour {

	public iMove DataPla;


	/// <summary>
	/// Awake esta funcion se ejecuta primero asi que me permite droper el valor de enable a false para el movil.
	/// </summary>
	void Awake(){
		DataPla = GetComponent<iMove>();
		DataPla.enabled = false;
		collider.enabled = true;
	}

	/// <summary>
	/// Start esta funcion se ejecuta despues de Awake asi que se toma enable false.
	/// </summary>
	void Start () {
		DataPla = GetComponent<iMove>();
		DataPla.enabled = false;
		collider.enabled = true;
	}

	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter(Collider col) {
		if (col.gameObject.tag == "Player") {
			DataPla.enabled = true;
			collider.enabled = false;
		}
	}
}
