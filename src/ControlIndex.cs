using UnityEngine;

public class ControlIndex : MonoBehaviour {

	public dfPanel DataFade;
	public GameObject GUIFade;

	// Use this for initialization
	void Start () {
		GUIFade = GameObject.Find("Fade");
		DataFade = GUIFade.GetComponent<dfPanel>();
		DataFade.Opacity = 1;

	}
	
	// Update is called once per frame
	void Update () {

		if(DataFade.Opacity >=0){
			DataFade.Opacity -= Time.deltaTime * 0.1f;
		}
	}
}
