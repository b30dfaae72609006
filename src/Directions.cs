/*
 * Turns a block into a portal surface. When an object tagged Portador hits it, the hit side comes
 * from the contact normal in the block's local axes. If that side is free and the shared cooldown
 * in ControlGlobal has run out, a portal of the globally selected colour is spawned on that side
 * and tagged with its side, owner and colour. An older portal of the same colour is then removed,
 * and the blue or red budget is decremented. A Portador whose hit spawns no portal is destroyed.
 */
using UnityEngine;

public class Directions : MonoBehaviour {

	// Use this for initialization
	public GameObject[] Portal;
	public int LastCol;
	public GameObject ControlGlobal;
	public ControlGlobal DataGlobal;
	public GameObject[] PortalesObj;
	public float CreatePortal;
	/// <summary>
	/// Marks which sides, indexed 1 to 4 as in LastCol, already hold a portal. BuscarPortalSimilar
	/// on another block resets a slot when that block's portal is removed.
	/// </summary>
	public int[] LadosFull = new int[7];

	void Start () {

		LastCol=0;
		CreatePortal=0;

	// Indexed by ControlGlobal.TipoPortal: 0 blue, 1 red, 2 yellow.
	Portal= new GameObject[3] 
	{
		Resources.Load("Prefab/Portal/PortalAzul")as GameObject, // 0
		Resources.Load("Prefab/Portal/PortalRojo")as GameObject, //1
		Resources.Load("Prefab/Portal/PortalAmarillo")as GameObject //2
	};

	ControlGlobal=GameObject.Find("ControlGlobal");
	DataGlobal = ControlGlobal.GetComponent<ControlGlobal>();
		
	}

	void BuscarPortalSimilar(int ColorPortal)
	{
		// ColorNuevo stays -1 when no portal was spawned, and that value is ignored here.
		if(ColorPortal>=0)
		{
		
			GameObject[] GetPortalObj;
			GetPortalObj=GameObject.FindGameObjectsWithTag("PortalObj");
			Teleport PortalData;

			int Finder=0;
			int MyPos=0;

			for (int i = 0; i < GetPortalObj.Length ; i++) 
			{
				PortalData = GetPortalObj[i].GetComponent<Teleport>();

				// Counts portals of this colour, including the one just spawned, and keeps the
				// index of the last match that is not the new one (a different owner or side).
				// Matches are counted only when more than one PortalObj exists.
				if(ColorPortal==PortalData.ColorTeleport && GetPortalObj.Length>1)
				{
				if(PortalData.MiPadre!=this.gameObject || PortalData.TipoTeleport!=LastCol)
				{
				MyPos=i;
				}
				Finder++;
				}
			}

			// Two matches mean an older portal of this colour exists, so its Teleport's parent is
			// destroyed and its owner's side slot is reset to 0 for reuse. For example, with a
			// blue portal on block A, a blue hit on block B removes A's portal.
			if(Finder>=2)
			{
			PortalData = GetPortalObj[MyPos].GetComponent<Teleport>();

			GameObject MyParentC = PortalData.gameObject.transform.parent.gameObject;
			GameObject MyPadre = PortalData.MiPadre;

			int Lados = PortalData.TipoTeleport;
			MyPadre.GetComponent<Directions>().LadosFull[Lados]=0;

			Destroy(MyParentC.gameObject);
			}

		}
	}

	//Colisiones
	
	void OnCollisionEnter(Collision Bala)
	{
		if(Bala.gameObject.tag=="Portador")
		{
			ContactPoint contact = Bala.contacts[0];
			Vector3 v3Normal = contact.normal;
			// Rounding each local axis snaps near-axis normals to unit vectors. A corner hit such
			// as (0.7, 0, 0.7) rounds to (1, 0, 1) and, like a hit along y, matches no side, so
			// LastCol stays 0.
			Vector3 v3Local = transform.InverseTransformDirection(v3Normal);
			float Round1 = Mathf.Round(v3Local.x);
			float Round2 = Mathf.Round(v3Local.y);
			float Round3 = Mathf.Round(v3Local.z);

			Vector3 MyColision = new Vector3(Round1,Round2,Round3);
			LastCol=0;

			if(MyColision==Vector3.right)
			{
				LastCol=1;
			}
			if(MyColision==-Vector3.right)
			{
				LastCol=2;
			}
			if(MyColision==Vector3.forward)
			{
				LastCol=3;
			}
			if(MyColision==-Vector3.forward)
			{
				LastCol=4;
			}

			if(LastCol!=0 && LadosFull[LastCol]==0 && DataGlobal.CreatePortal<=0)
			{
				LadosFull[LastCol]=1;

				int ColorNuevo=-1;

				switch (LastCol) {

					//1
					case 1:

					Vector3 MyPos = this.transform.position;
					DataGlobal.TotalPortales++;
					// Offsets use world axes: x moves 0.75 plus half the prefab's x scale, so a
					// scale of 0.5 puts the portal 1.0 to the left, and y drops 0.75. Case 2
					// mirrors this on x with a -180 z rotation.
					MyPos.x=MyPos.x - 0.75f - (Portal[DataGlobal.TipoPortal].transform.localScale.x/2);
					MyPos.y=MyPos.y - 0.75f;

					GameObject MyPorta = (GameObject)Instantiate(Portal[DataGlobal.TipoPortal],MyPos,Quaternion.identity);
					MyPorta.name="Porta_"+DataGlobal.TotalPortales;
					MyPorta.gameObject.transform.parent=this.gameObject.transform;

					PortalesObj=GameObject.FindGameObjectsWithTag("PortalObj");
					Teleport DataPortal = MyPorta.GetComponentInChildren<Teleport>();
					DataPortal.TipoTeleport=LastCol;
					DataPortal.MiPadre=this.gameObject;

					int TipoPortalColor = DataGlobal.TipoPortal;
					ColorNuevo=TipoPortalColor;
					DataPortal.name="Porta_"+TipoPortalColor;
					DataPortal.ColorTeleport = TipoPortalColor;

					DataGlobal.PortalOpenNow+=1;
					break;

					//2
					case 2:

					Vector3 MyPos2 = this.transform.position;
					DataGlobal.TotalPortales++;
					MyPos2.x=MyPos2.x + 0.75f + (Portal[DataGlobal.TipoPortal].transform.localScale.x/2);
					MyPos2.y=MyPos2.y - 0.75f;

					GameObject MyPorta2 = (GameObject)Instantiate(Portal[DataGlobal.TipoPortal],MyPos2,Quaternion.Euler(new Vector3(0,0,-180)));
					MyPorta2.name="Porta_"+DataGlobal.TotalPortales;
					MyPorta2.gameObject.transform.parent=this.gameObject.transform;

					PortalesObj=GameObject.FindGameObjectsWithTag("PortalObj");
					Teleport DataPortal2 = MyPorta2.GetComponentInChildren<Teleport>();
					DataPortal2.TipoTeleport=LastCol;
					DataPortal2.MiPadre=this.gameObject;

					int TipoPortalColor2 = DataGlobal.TipoPortal;
					ColorNuevo=TipoPortalColor2;
					DataPortal2.name="Porta_"+TipoPortalColor2;
					DataPortal2.ColorTeleport = TipoPortalColor2;

					DataGlobal.PortalOpenNow+=1;
					break;

					//3
					case 3:

					Vector3 MyPos3 = this.transform.position;
					DataGlobal.TotalPortales++;
					// Cases 3 and 4 shift only y: down 0.75 plus half the x scale, then back up
					// 0.85 here, or a further 0.8 down in case 4.
					MyPos3.y=MyPos3.y - 0.75f - (Portal[DataGlobal.TipoPortal].transform.localScale.x/2);
					MyPos3.y+=0.85f;

					GameObject MyPorta3 = (GameObject)Instantiate(Portal[DataGlobal.TipoPortal],MyPos3,Quaternion.Euler(new Vector3(0,0,-90)));
					MyPorta3.name="Porta_"+DataGlobal.TotalPortales;
					MyPorta3.gameObject.transform.parent=this.gameObject.transform;

					PortalesObj=GameObject.FindGameObjectsWithTag("PortalObj");
					Teleport DataPortal3 = MyPorta3.GetComponentInChildren<Teleport>();
					DataPortal3.TipoTeleport=LastCol;
					DataPortal3.MiPadre=this.gameObject;

					int TipoPortalColor3 = DataGlobal.TipoPortal;
					ColorNuevo=TipoPortalColor3;
					DataPortal3.name="Porta_"+TipoPortalColor3;
					DataPortal3.ColorTeleport = TipoPortalColor3;

					DataGlobal.PortalOpenNow+=1;
					break;

					//4
					case 4:

					Vector3 MyPos4 = this.transform.position;
					DataGlobal.TotalPortales++;
					MyPos4.y=MyPos4.y - 0.75f - (Portal[DataGlobal.TipoPortal].transform.localScale.x/2);
					MyPos4.y-=0.8f;

					GameObject MyPorta4 = (GameObject)Instantiate(Portal[DataGlobal.TipoPortal],MyPos4,Quaternion.Euler(new Vector3(0,0,90)));
					MyPorta4.name="Porta_"+DataGlobal.TotalPortales;
					MyPorta4.gameObject.transform.parent=this.gameObject.transform;

					PortalesObj=GameObject.FindGameObjectsWithTag("PortalObj");
					Teleport DataPortal4 = MyPorta4.GetComponentInChildren<Teleport>();
					DataPortal4.TipoTeleport=LastCol;
					DataPortal4.MiPadre=this.gameObject;

					int TipoPortalColor4 = DataGlobal.TipoPortal;
					ColorNuevo=TipoPortalColor4;
					DataPortal4.name="Porta_"+TipoPortalColor4;
					DataPortal4.ColorTeleport = TipoPortalColor4;

					DataGlobal.PortalOpenNow+=1;
					break;

				}

				BuscarPortalSimilar(ColorNuevo);
				// Starts the shared cooldown tested above; no block can spawn another portal until
				// ControlGlobal's CreatePortal is back at 0 or below.
				DataGlobal.CreatePortal=0.1f;

				int PortalesPorCrear;
				// Only blue (0) and red (1) are budgeted: the total rises, the remaining count and
				// its label fall, and the icon turns black at 0. At 0 the count stays 0, and
				// yellow portals change no counter.
				if(DataGlobal.TipoPortal==0)
				{
				DataGlobal.TotalPortalBlue++;
				PortalesPorCrear = DataGlobal.ToTalesPaCrearAzul;

					if(PortalesPorCrear>0)
					{
					PortalesPorCrear--;
					DataGlobal.ToTalesPaCrearAzul=PortalesPorCrear;
					DataGlobal.DataMaxAzulC.Text=""+PortalesPorCrear;
						if(PortalesPorCrear<=0)
						{
							DataGlobal.DataTexturePortalAzul.Color = Color.black;
						}
					}

				}

				if(DataGlobal.TipoPortal==1)
				{
				DataGlobal.TotalPortalRed++;
				PortalesPorCrear = DataGlobal.ToTalesPaCrearRojo;

					if(PortalesPorCrear>0)
					{
						PortalesPorCrear--;
						DataGlobal.ToTalesPaCrearRojo=PortalesPorCrear;
						DataGlobal.DataMaxRojoC.Text=""+PortalesPorCrear;
						if(PortalesPorCrear<=0)
						{
							DataGlobal.DataTexturePortalRojo.Color = Color.black;
						}
					}
				}



			}else{

				Destroy(Bala.gameObject);//Destruir Balas

			}
			
		}

	}

}
