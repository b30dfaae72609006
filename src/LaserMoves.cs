/*
 * Moves an obstacle back and forth between set bounds. When Activar is on, it also blinks its
 * children named TheLaser or TheLaserM on the same 2 s off, 3 s on cycle as ControlLaser. TipoMove
 * picks the axis and bounds, and MoveTo of 1 or 2 is the current direction; any other MoveTo
 * leaves the object still.
 */
using System;
using UnityEngine;

public class LaserMoves : MonoBehaviour {

	// Use this for initialization
	public int PublicSpeed;
	public float MaxX, MinX;
	public int TipoMove;
	public int MoveTo;

	//Para de Arriba a Abajo
	public float MaxY,MinY;

	//Para de Atras para adelante
	public float MaxZ,MinZ;

	//Laser

	public bool Activar;
	public GameObject[] Lasers;
	public Transform[] Hijos;
	public int Count;
	public float TimeIn, TimeOff, MenosTime;

	void Start () {
	
		//Laser
	if(Activar)
	{
		TimeIn=MenosTime;
		TimeOff=0.0f;
		
		Count=0;
		Lasers = new GameObject[20];
		Hijos = this.gameObject.GetComponentsInChildren<Transform>();
		
		foreach (Transform _hijo in Hijos) {
			if(_hijo.name=="TheLaser" || _hijo.name=="TheLaserM")
			{
				Lasers[Count]=_hijo.gameObject;
				Count++;
			}
			
		}
	}

	// For types other than 0, 2 and 4, the start direction becomes 1 or 2 and the speed 3 to 9,
	// because Random.Range with ints excludes the upper bound.
	if(TipoMove!=0 && TipoMove!=2 && TipoMove!=4)
	{
		MoveTo=UnityEngine.Random.Range(1,3);
		PublicSpeed=UnityEngine.Random.Range(3,10);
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
	}
	
	void Prender()
	{
		for (int i = 0; i < Count ; i++) 
		{
			Lasers[i].gameObject.active=true;
		}
	}

	// Update is called once per frame
	void Update () {
	
		if(Activar)
		{
			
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

		//Movimiento: Mosquito
	switch(TipoMove)
	{
		case 0:

		if(MoveTo==1)
		{
		// Translate moves along local axes while the bounds test world position. Speed is
		// PublicSpeed * 0.3 units per second, so 5 gives 1.5. Case 0 uses else, so a direction
		// flip takes effect next frame.
		transform.Translate((PublicSpeed*Time.deltaTime*-0.3f),0,0);
		if(transform.position.x<=MinX)
		{
		MoveTo=2;
		}
		}
		else
		{
		
		if(MoveTo==2)
			{
		transform.Translate((PublicSpeed*Time.deltaTime*0.3f),0,0);
		if(transform.position.x>=MaxX)
		{
		MoveTo=1;
		}
			}
		}

		break;

	//De Derecha a Izquierda en Profundidad
	case 1:
			// Case 1 moves along local y and bounds world z with MinX and MaxX. Like the later
			// cases, its two ifs are separate, so after a flip the new direction runs in the same
			// frame.
			if(MoveTo==1)
			{
				transform.Translate(0,(PublicSpeed*Time.deltaTime*-0.3f),0);
				if(transform.position.z<=MinX)
				{
					MoveTo=2;
				}
			}
			
			if(MoveTo==2)
			{
				transform.Translate(0,(PublicSpeed*Time.deltaTime*0.3f),0);
				if(transform.position.z>=MaxX)
				{
					MoveTo=1;
				}
			}

		break;

	//De Arriba hacia Abajo
	case 2:

			// Cases 2 and 4 both move along local x and bound world y, but they are mirrored: here
			// direction 1 turns at MaxY, in case 4 at MinY. Cases 3 and 6 mirror each other the
			// same way on z.
			if(MoveTo==1)
			{
				transform.Translate((PublicSpeed*Time.deltaTime*-0.3f),0,0);
				if(transform.position.y>=MaxY)
				{
					MoveTo=2;
				}
			}
			
			if(MoveTo==2)
			{
				transform.Translate((PublicSpeed*Time.deltaTime*0.3f),0,0);
				if(transform.position.y<=MinY)
				{
					MoveTo=1;
				}
			}

		break;

	//De Atras hacia Adelante
	case 3:

			if(MoveTo==1)
			{
				transform.Translate(0,(PublicSpeed*Time.deltaTime*-0.3f),0);
				if(transform.position.z<=MinZ)
				{
					MoveTo=2;
				}
			}
			
			if(MoveTo==2)
			{
				transform.Translate(0,(PublicSpeed*Time.deltaTime*0.3f),0);
				if(transform.position.z>=MaxZ)
				{
					MoveTo=1;
				}
			}

		break;

	//De Arriba hacia Abajo
		
		case 4:
			
			if(MoveTo==1)
			{
				transform.Translate((PublicSpeed*Time.deltaTime*-0.3f),0,0);
				if(transform.position.y<=MinY)
				{
					MoveTo=2;
				}
			}
			
			if(MoveTo==2)
			{
				transform.Translate((PublicSpeed*Time.deltaTime*0.3f),0,0);
				if(transform.position.y>=MaxY)
				{
					MoveTo=1;
				}
			}
		break;

	// Type 5 leaves the object still.
	case 5:
	break;

	//De Atras hacia Adelante
		case 6:
			
			if(MoveTo==1)
			{
				transform.Translate(0,(PublicSpeed*Time.deltaTime*-0.3f),0);
				if(transform.position.z>=MaxZ)
				{
					MoveTo=2;
				}
			}
			
			if(MoveTo==2)
			{
				transform.Translate(0,(PublicSpeed*Time.deltaTime*0.3f),0);
				if(transform.position.z<=MinZ)
				{
					MoveTo=1;
				}
			}

		break;


	}
	
	}
}
