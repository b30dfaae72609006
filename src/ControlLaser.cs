/*
 * Blinks the children named TheLaser and a child named Cube together: TimeIn climbs at twice real
 * time, and at 10 all are hidden, then shown again once TimeOff's 2 seconds run out.
 */
using UnityEngine;

public class ControlLaser : MonoBehaviour {

	// Use this for initialization
	public GameObject[] Lasers;
	public Transform[] Hijos;
	public GameObject _Colider;
	public int Count;
	public float TimeIn, TimeOff, MenosTime;

	void Start () {
	
		TimeIn=MenosTime;
		TimeOff=0.0f;

		Count=0;
		Lasers = new GameObject[20];
		Hijos = this.gameObject.GetComponentsInChildren<Transform>();
		
		foreach (Transform _hijo in Hijos) {

			if(_hijo.name=="Cube")
			{
				_Colider = _hijo.gameObject;
			}

			if(_hijo.name=="TheLaser")
			{
				Lasers[Count]=_hijo.gameObject;
				Count++;
			}

		}
	
	}
	
	// Update is called once per frame
	void Update () {

		// The steady cycle is 2 s off and 3 s on, because the 5 s TimeIn needs to reach 10 include
		// the 2 s off; MenosTime only shortens the first wait.
		TimeIn+=Time.deltaTime*2;

		if(TimeIn>=10)
		{
			Apagar();
		}

		if(TimeOff>=0)
		{
			TimeOff-=Time.deltaTime;
		}

		if(TimeOff<0)
		{
			Prender();
		}
	
	}

	void Apagar()
	{
		TimeIn=0;
		TimeOff=2;

		for (int i = 0; i < Count; i++) 
		{
			Lasers[i].gameObject.active=false;
		}

		_Colider.gameObject.active=false;
	}

	void Prender()
	{
		for (int i = 0; i < Count ; i++) 
		{
			Lasers[i].gameObject.active=true;
		}

		_Colider.gameObject.active=true;
	}

}
