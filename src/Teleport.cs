using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Portal end that pairs with a portal of another colour and sends layer-14 objects out of that
/// portal.
/// </summary>
public class Teleport : MonoBehaviour
{
	//Los que tengo que ver
	public GameObject ControlGlobal;	//Saber el numero de portales.
	public ControlGlobal DataGlobal;    //Obtener los datos del ControlGlobal
	public GameObject[] Portales;       //Guarda los otros transform de los portales.
	public GameObject[] PortalesObj;    //Saber cual es otro portal.
	public Transform OtherEnd;			// Guarda el transform del otro portal.
	public GameObject GOtherEnd;        //Guarda el GameObject del otro portal.
	public Teleport OtroTeleport;       //Script de Teleport del otro portal.
	public bool Teleporting;            //Esta teletransportando?
	public int MiId;                    //Diferente Id para cada portal.
	public int TipoTeleport;            //0 = Teleport normal, 1 = Teleport izquierda, 2 = Teleport derecha, 3 = Teleport arriba, 4 = Teleport abajo
	public GameObject MiPadre;          //Tipo de objeto que lanzo el Teleport
	public int ColorTeleport;           //Tipo de color del Portal.
	public int Temporal;		//si es 1 es porque fue cargado en otro lado.
	public int DimenOn;		//saber si está en dimensión o no.
	public int DimenPort;	//Es portal de dimensión.

	private HashSet<Collider> colliding = new HashSet<Collider>();

	void Awake()
	{
		Temporal = 0;
		Teleporting = false;
		Portales = GameObject.FindGameObjectsWithTag("MiPortal");
		// An object named ControlGlobal with a ControlGlobal component must exist, or Awake
		// throws.
		ControlGlobal = GameObject.Find("ControlGlobal");
		DataGlobal = ControlGlobal.GetComponent<ControlGlobal>();
		// MiId takes whatever count TotalPortales holds at Awake time.
		MiId = DataGlobal.TotalPortales;    //Como para indentificarlos.
	}

	// Use this for initialization
	void Start()
	{
	}

	void Update()
	{
		// Pairing runs every frame only while a normal portal is still unpaired; dimension portals
		// need GOtherEnd set beforehand.
		if (DimenOn == 0 && OtherEnd == null)	//Si es portal normal
		{
			int cont = 0;
			Teleport Scpt;	//Obtiene el script de teleport del otro portal.

			// Green prefers blue, then red; blue prefers red, then green; red prefers green, then
			// blue. Any other colour never pairs. With several matches, the last one in the array
			// wins.
			switch(ColorTeleport)
			{
			case 0:	//Portal verde
				Portales = GameObject.FindGameObjectsWithTag("MiPortal");	//Obtener los otros portales
				PortalesObj = GameObject.FindGameObjectsWithTag("PortalObj");	//Obtener los otros portales (toda la pieza)
				
				// Assumes the i-th MiPortal and the i-th PortalObj are the same portal and that
				// every PortalObj has a Teleport.
				for (int i = 0; i < PortalesObj.Length; i++)	//Para cada portal buscar si no tiene el mismo color y asi asignarsele.
				{
					Scpt = PortalesObj[i].GetComponent<Teleport>();
					
					if (Scpt.ColorTeleport == 1)	//Si es igual a portal azul asignarselo a OtherEnd
					{
						cont += 1;
						OtherEnd = Portales[i].transform;
						GOtherEnd = PortalesObj[i];
					}
				}

				if (cont == 0)	//Si no hay portal azul asigarle el portal rojo
				{
					for (int i = 0; i < PortalesObj.Length; i++)        //Tiene que ser portal rojo.
					{
						Scpt = PortalesObj[i].GetComponent<Teleport>();
						
						if (Scpt.ColorTeleport == 2)    //Si es igual a rojo. asignarselo.
						{
							cont += 1;
							OtherEnd = Portales[i].transform;
							GOtherEnd = PortalesObj[i];
						}
					}
				}
				cont = 0;
				break;


			case 1:	//Portal azul

				Portales = GameObject.FindGameObjectsWithTag("MiPortal");   //Obtener los otros portales
				PortalesObj = GameObject.FindGameObjectsWithTag("PortalObj"); //Obtener los otros portales (toda la pieza)
				
				for (int i = 0; i < PortalesObj.Length; i++)    //Para cada portal buscar si no tiene el mismo color y asi asignarsele.
				{
					Scpt = PortalesObj[i].GetComponent<Teleport>();
					
					if (Scpt.ColorTeleport == 2)    //Si es igual a portal rojo asignarselo a OtherEnd
					{
						cont += 1;
						OtherEnd = Portales[i].transform;
						GOtherEnd = PortalesObj[i];
					}
				}

				if (cont == 0)  //Si no hay portal rojo asigarle el portal verde
				{
					for (int i = 0; i < PortalesObj.Length; i++)    //Tiene que ser portal verde.
					{
						Scpt = PortalesObj[i].GetComponent<Teleport>();
						
						if (Scpt.ColorTeleport == 0)    //Si es igual a verde. asignarselo.
						{
							cont += 1;
							OtherEnd = Portales[i].transform;
							GOtherEnd = PortalesObj[i];
						}

					}
				}
				cont = 0;
				break;


			case 2:	//Portal rojo

				Portales = GameObject.FindGameObjectsWithTag("MiPortal");	//Obtener los otros portales
				PortalesObj = GameObject.FindGameObjectsWithTag("PortalObj");	//Obtener los otros portales (toda la pieza)
				
				for (int i = 0; i < PortalesObj.Length; i++)	//Para cada portal buscar si no tiene el mismo color y asi asignarsele.
				{
					Scpt = PortalesObj[i].GetComponent<Teleport>();
					
					if (Scpt.ColorTeleport == 0)	//Si es igual a portal verde asignarselo a OtherEnd
					{
						cont += 1;
						OtherEnd = Portales[i].transform;
						GOtherEnd = PortalesObj[i];
					}
				}

				if (cont == 0)	//Si no hay portal verde asigarle el portal azul
				{
					for (int i = 0; i < PortalesObj.Length; i++)        //Tiene que ser portal azul.
					{
						Scpt = PortalesObj[i].GetComponent<Teleport>();
						
						if (Scpt.ColorTeleport == 1)    //Si es igual a azul. asignarselo.
						{
							cont += 1;
							OtherEnd = Portales[i].transform;
							GOtherEnd = PortalesObj[i];
						}
					}
				}
				cont = 0;
				break;
			}
		}
		else
		{
		}
	}

	//Función de teleportar hacia el portal de salida ya especificado, pide de parametros: el objeto a teleportar, el tipo de teletransportacion,
	//y el objeto tipo portal antes.
	public void TeleportingTo(GameObject Obj, int Tipo, GameObject PortalAntes)
	{
		Vector3 EntrarVelPortal = base.transform.right * Obj.rigidbody.velocity.magnitude;

		// OnTriggerEnter needs this value at or below zero, so setting it here stops the exit
		// portal from firing straight away.
		DataGlobal.CanPortaTeleport = 0.2f;	//Para que no salte el player saliendo del portal..

		// Type 0 keeps the current position. For types 1 and 2 a portal at x=10 places the object
		// at x=9.25 or x=10.75, 0.5 lower, or 1.25 away in dimension mode.
		if (Tipo == 3 || Tipo == 4)		//Si el tipo es superior o inferior posiucionarme encima del portal
		{
			Obj.transform.position = transform.position + (transform.up * 0.5f);
		}
		
		if (Tipo == 1)	//Empujar al izquierda
		{
			if (DimenOn == 0)
			{
				Vector3 Posicion = new Vector3(transform.position.x - 0.75f, transform.position.y - 0.5f, transform.position.z);
				Obj.transform.position = Posicion;
			}
			else
			{
				Vector3 Posicion = new Vector3(transform.position.x - 1.25f, transform.position.y - 0.5f, transform.position.z);
				Obj.transform.position = Posicion;
			}
		}
		if (Tipo == 2)	//Empujar a la derecha
		{
			if (DimenOn == 0)
			{
				Vector3 Posicion = new Vector3(transform.position.x + 0.75f, transform.position.y - 0.5f, transform.position.z);
				Obj.transform.position = Posicion;
			}
			else
			{
				Vector3 Posicion = new Vector3(transform.position.x + 1.25f, transform.position.y - 0.5f, transform.position.z);
				Obj.transform.position = Posicion;
			}
		}
		
		if (Obj.gameObject.tag == "Player")	//Si es player mover la camara y posición.
		{
			bool CamaraCambiada = false;

			if (DimenOn == 1)
			{
				DataGlobal.CameraCambiar();	//Cambiar camara
			}

			if (DimenOn == 0)
			{
				// x=300 divides the level between the 0-degree and 180-degree camera sides;
				// crossing from below to above toggles the camera.
				if (Obj.transform.position.x > 300)    //Si esta en entrar a un portal de 180 grados.
				{
					if (PortalAntes.transform.position.x < 300)   //Devolverse al segundo que estoy en 0 grados..
					{
						DataGlobal.CameraCambiar(); //Cambiar camara
						CamaraCambiada = true;
					}
				}
			}

			// CamaraCambiada stops a second toggle in the same teleport; crossing back toggles
			// only when CameraRotation is 1.
			if (!CamaraCambiada && DimenOn == 0 && DataGlobal.CameraRotation == 1)   //Si estoy avanzando y cruzo en la mitad, 
			{
				if (Obj.transform.position.x < 300)    //Si estoy yendo en 0 grados..
				{
					if (PortalAntes.transform.position.x > 300)   //Y empiezo a retroceder, hago lo mismo..
					{
						DataGlobal.CameraCambiar(); //Cambiar camara
					}
				}
			}

			MiPlayer Scpt = Obj.GetComponent<MiPlayer>();
	
			Scpt.CanJump = 1.3f;	//No dejar saltar
			Scpt.Jumping = true;	//No dejar reiniciarse al suelo
			Scpt.leftX = 0;	//Empujar en la dirección adecuada y darle el valor de eso.
			// A locked turn lasts 0.6 s in dimension mode and 0.2 s otherwise.
			if (DimenOn == 1)
			{
				Scpt.CanMovePlayer = false;	//No dejar rotarse muy rapido
				Scpt.MovePlayerTime = 0.6f;
			}
			else
			{
				Scpt.CanMovePlayer = false;	//No dejar rotarse muy rapido
				Scpt.MovePlayerTime = 0.2f;
			}

			if (Tipo == 1) //Si tipo izquierdo, obligar girar a la izquierda
			{
				Scpt.yRotation = -90;
				Scpt.UpdateRot = true;
				// Facing is set both on the transform and in yRotation so the two agree.
				Obj.transform.eulerAngles = new Vector3(Obj.transform.eulerAngles.x, -90, Obj.transform.eulerAngles.z);
			}
			if (Tipo == 2) //Si derecho, obligar girar a la derecha
			{
				Scpt.yRotation = 90;
				Scpt.UpdateRot = true;
				Obj.transform.eulerAngles = new Vector3(Obj.transform.eulerAngles.x, 90, Obj.transform.eulerAngles.z);
			}
		}

		// Speed is kept but redirected along the exit portal's up axis; entering at 8 means
		// leaving at 8. Every teleported object needs a Rigidbody.
		Obj.rigidbody.velocity = (transform.up * (Obj.rigidbody.velocity.magnitude));
		Teleporting = false;
	}


	void OnTriggerEnter(Collider other)
	{
		if (DimenOn == 0)	//Si es teletransporte normal
		{
			// Only layer 14 teleports, only with a paired exit, and only once the shared cooldown
			// has run out.
			if (other.gameObject.layer == 14 && GOtherEnd != null && DataGlobal.CanPortaTeleport <= 0)
			{
			OtroTeleport = GOtherEnd.GetComponent<Teleport>();
			
			// The exit portal's own type decides placement; this portal is passed for the camera
			// side check.
			OtroTeleport.TeleportingTo(other.gameObject, OtroTeleport.TipoTeleport, gameObject);
			
			Teleporting = true;
			}
		}
		else
		{
			if (other.gameObject.layer == 14 && DataGlobal.CanPortaTeleport <= 0)
			{
				OtroTeleport = GOtherEnd.GetComponent<Teleport>();
				
				OtroTeleport.TeleportingTo(other.gameObject, OtroTeleport.TipoTeleport, gameObject);
				
				Teleporting = true;
			}
		}
	}

	void OnTriggerExit(Collider other)
	{
	}
}
