using UnityEngine;

public class LvlClick : MonoBehaviour {

	// Use this for initialization
	public int Nivel;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick()
	{
		if(PlayerPrefs.GetInt("Actividad_"+Nivel)==1)
		{
		Application.LoadLevel("Nivel_"+Nivel);
		}

	}

}
