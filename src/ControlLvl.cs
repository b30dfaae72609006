/*
 * Prepares the level-select menu. Start seeds per-level targets in PlayerPrefs, then for each
 * unlocked level hides its lock block and writes its blue and red portal counts and its time into
 * the menu's textboxes. Two level tables are shown one at a time, and swipes or the public MoverDe
 * and MoverIz switch between them and their arrow buttons. Update fades the Fade panel out and can
 * slide both tables when the move flags are set.
 */
using UnityEngine;

public class ControlLvl : MonoBehaviour {

	// Use this for initialization
	public dfPanel DataFade;
	public GameObject GUIFade;

	//Level data
	public int TotalLevels;

	public GameObject TableLvl_1;
	public GameObject TableLvl_2;

	public dfPanel DataTableLvl_1,DataTableLvl_2;

	public int TableLVL, TotalTableLvl;
	public bool MoverLVL_1, MoverLVL_2;

	public float MoveToLVL_1,MoveToLVL_2;
	public int TipoMoveMenu;

	public GameObject Boton_1,Boton_2;

	void Start () {

		TipoMoveMenu=1;

		MoveToLVL_1=0;
		MoveToLVL_2=0;

		// Both move flags start false, so the sliding block in Update stays idle until the
		// Inspector or other code sets them.
		MoverLVL_1=false;
		MoverLVL_2=false;

		TableLVL=1;
		TotalTableLvl=2;

		// GameObject.Find returns only active objects, so these lookups must run while both tables
		// are still active; the second table is hidden at the end of Start.
		TableLvl_1=GameObject.Find("TableLvl_1");
		TableLvl_2=GameObject.Find("TableLvl_2");

		Boton_1=GameObject.Find("Left_B");
		Boton_2=GameObject.Find("Right_B");

		DataTableLvl_1=TableLvl_1.GetComponent<dfPanel>();
		DataTableLvl_2=TableLvl_2.GetComponent<dfPanel>();

		GUIFade=GameObject.Find("Fade");
		DataFade=GUIFade.GetComponent<dfPanel>();
		// The panel starts fully opaque; Update lowers it by 0.5 per second, so it clears in about
		// 2 seconds.
		DataFade.Opacity=1;

		//Primer Juego
		int PrimerJuego = PlayerPrefs.GetInt("Inicio");

		// PlayerPrefs.GetInt returns 0 for a missing key, so 0 means first launch: level 1 is
		// unlocked and given its targets, and the flag is stored so this runs once.
		if(PrimerJuego==0)
		{
			PlayerPrefs.SetInt("Inicio",1);

			//Actividad Actual
			PlayerPrefs.SetInt("Actividad_1",1); 

			//Online
			PlayerPrefs.SetInt("PortalAzul_1",1); //1
			PlayerPrefs.SetInt("PortalRojo_1",1); //1
			PlayerPrefs.SetFloat("Time_1",30); //30Seg

		}

		// For levels 2 to 20, while Actividad_n is still 0 (locked or never saved), the default
		// counts and time are rewritten on every Start and the level stays locked; once something
		// stores 1, these values are left alone.
		if(PlayerPrefs.GetInt("Actividad_2")==0)
		{
		PlayerPrefs.SetInt("Actividad_2",0); 

		//Online
		PlayerPrefs.SetInt("PortalAzul_2",3); //3
		PlayerPrefs.SetInt("PortalRojo_2",3); //3
		PlayerPrefs.SetFloat("Time_2",30); //30Seg

		}

		if(PlayerPrefs.GetInt("Actividad_3")==0)
		{
		PlayerPrefs.SetInt("Actividad_3",0); 

		//Online
		PlayerPrefs.SetInt("PortalAzul_3",4); //4
		PlayerPrefs.SetInt("PortalRojo_3",4); //4
		PlayerPrefs.SetFloat("Time_3",40); //40Seg

		}

		if(PlayerPrefs.GetInt("Actividad_4")==0)
		{
		PlayerPrefs.SetInt("Actividad_4",0); 

		//Online
		PlayerPrefs.SetInt("PortalAzul_4",5); //5
		PlayerPrefs.SetInt("PortalRojo_4",5); //5
		PlayerPrefs.SetFloat("Time_4",60); //60Seg

		}

		if(PlayerPrefs.GetInt("Actividad_5")==0)
		{
		PlayerPrefs.SetInt("Actividad_5",0); 

		//Online
		PlayerPrefs.SetInt("PortalAzul_5",6); //6
		PlayerPrefs.SetInt("PortalRojo_5",6); //6
		PlayerPrefs.SetFloat("Time_5",90); //90Seg

		}

		if(PlayerPrefs.GetInt("Actividad_6")==0)
		{
		PlayerPrefs.SetInt("Actividad_6",0); 

		//Online
		PlayerPrefs.SetInt("PortalAzul_6",10); //10
		PlayerPrefs.SetInt("PortalRojo_6",10); //10
		PlayerPrefs.SetFloat("Time_6",210); //210Seg

		}

		if(PlayerPrefs.GetInt("Actividad_7")==0)
		{
		PlayerPrefs.SetInt("Actividad_7",0); 

		//Online
		PlayerPrefs.SetInt("PortalAzul_7",5); //5
		PlayerPrefs.SetInt("PortalRojo_7",5); //5
		PlayerPrefs.SetFloat("Time_7",60); //60Seg

		}

		if(PlayerPrefs.GetInt("Actividad_8")==0)
		{
		PlayerPrefs.SetInt("Actividad_8",0); 

		//Online
		PlayerPrefs.SetInt("PortalAzul_8",15); //15
		PlayerPrefs.SetInt("PortalRojo_8",12); //12
		PlayerPrefs.SetFloat("Time_8",210); //210Seg

		}

		if(PlayerPrefs.GetInt("Actividad_9")==0)
		{
		PlayerPrefs.SetInt("Actividad_9",0); 

		//Online
		PlayerPrefs.SetInt("PortalAzul_9",3); //3
		PlayerPrefs.SetInt("PortalRojo_9",5); //5
		PlayerPrefs.SetFloat("Time_9",120); //120Seg

		}

		if(PlayerPrefs.GetInt("Actividad_10")==0)
		{
		PlayerPrefs.SetInt("Actividad_10",0); 

		//Online
		PlayerPrefs.SetInt("PortalAzul_10",5); //5
		PlayerPrefs.SetInt("PortalRojo_10",5); //5
		PlayerPrefs.SetFloat("Time_10",80); //80Seg

		}

		if(PlayerPrefs.GetInt("Actividad_11")==0)
		{
		PlayerPrefs.SetInt("Actividad_11",0); 

		//Online
		PlayerPrefs.SetInt("PortalAzul_11",5); //5
		PlayerPrefs.SetInt("PortalRojo_11",5); //5
		PlayerPrefs.SetFloat("Time_11",150); //150Seg

		}

		if(PlayerPrefs.GetInt("Actividad_12")==0)
		{
		PlayerPrefs.SetInt("Actividad_12",0); 

		//Online
		PlayerPrefs.SetInt("PortalAzul_12",15); //15
		PlayerPrefs.SetInt("PortalRojo_12",15); //15
		PlayerPrefs.SetFloat("Time_12",180); //180Seg

		}

		if(PlayerPrefs.GetInt("Actividad_13")==0)
		{
		PlayerPrefs.SetInt("Actividad_13",0); 

		//Online
		PlayerPrefs.SetInt("PortalAzul_13",5); //5
		PlayerPrefs.SetInt("PortalRojo_13",5); //5
		PlayerPrefs.SetFloat("Time_13",240); //240Seg

		}

		if(PlayerPrefs.GetInt("Actividad_14")==0)
		{
		PlayerPrefs.SetInt("Actividad_14",0); 

		//Online
		PlayerPrefs.SetInt("PortalAzul_14",6); //6
		PlayerPrefs.SetInt("PortalRojo_14",6); //6
		PlayerPrefs.SetFloat("Time_14",240); //240Seg

		}

		if(PlayerPrefs.GetInt("Actividad_15")==0)
		{
		PlayerPrefs.SetInt("Actividad_15",0); 

		//Online
		PlayerPrefs.SetInt("PortalAzul_15",15); //15
		PlayerPrefs.SetInt("PortalRojo_15",15); //15
		PlayerPrefs.SetFloat("Time_15",180); //180Seg

		}

		if(PlayerPrefs.GetInt("Actividad_16")==0)
		{
		PlayerPrefs.SetInt("Actividad_16",0);

		//Online
		PlayerPrefs.SetInt("PortalAzul_16",15);
		PlayerPrefs.SetInt("PortalRojo_16",15);
		PlayerPrefs.SetFloat("Time_16",180);

		}

		if(PlayerPrefs.GetInt("Actividad_17")==0)
		{
		PlayerPrefs.SetInt("Actividad_17",0);

		//Online
		PlayerPrefs.SetInt("PortalAzul_17",8);
		PlayerPrefs.SetInt("PortalRojo_17",8);
		PlayerPrefs.SetFloat("Time_17",240);

		}

		if(PlayerPrefs.GetInt("Actividad_18")==0)
		{
		PlayerPrefs.SetInt("Actividad_18",0);

		//Online
		PlayerPrefs.SetInt("PortalAzul_18",15);
		PlayerPrefs.SetInt("PortalRojo_18",15);
		PlayerPrefs.SetFloat("Time_18",240);

		}

		if(PlayerPrefs.GetInt("Actividad_19")==0)
		{
		PlayerPrefs.SetInt("Actividad_19",0);

		//Online
		PlayerPrefs.SetInt("PortalAzul_19",15);
		PlayerPrefs.SetInt("PortalRojo_19",15);
		PlayerPrefs.SetFloat("Time_19",180);

		}

		if(PlayerPrefs.GetInt("Actividad_20")==0)
		{
		PlayerPrefs.SetInt("Actividad_20",0);

		//Online
		PlayerPrefs.SetInt("PortalAzul_20",15);
		PlayerPrefs.SetInt("PortalRojo_20",15);
		PlayerPrefs.SetFloat("Time_20",180);

		}

		//Bajamos El level Escondidos
		for (int i = 1; i <= TotalLevels; i++) {
		
			// TotalLevels comes from the Inspector. Level n's widgets are found by name
			// (BlockLVL_n, TexPortalAzul_n, TexPortalRojo_n, Tiempos_n), and only levels whose
			// Actividad_n is 1 are touched.
			if(PlayerPrefs.GetInt("Actividad_"+i)==1)
			{

				GameObject LevelBlock = GameObject.Find("BlockLVL_"+i);
				LevelBlock.gameObject.active=false;

				//Datos
				GameObject TexDataPortalAzul = GameObject.Find("TexPortalAzul_"+i);
				GameObject TexDataPortalRojo = GameObject.Find("TexPortalRojo_"+i);
				GameObject TexDataTime = GameObject.Find("Tiempos_"+i);

				dfTextbox DataPortalAzul = TexDataPortalAzul.GetComponent<dfTextbox>();
				dfTextbox DataPortalRojo = TexDataPortalRojo.GetComponent<dfTextbox>();
				dfTextbox DataTime = TexDataTime.GetComponent<dfTextbox>();

				//Revisar si ya salio antes en el menu

				if(PlayerPrefs.GetInt("MiPrimero_"+i)==0)
				{
					DataPortalAzul.Text=""+PlayerPrefs.GetInt("PortalAzul_"+i);
					DataPortalRojo.Text=""+PlayerPrefs.GetInt("PortalRojo_"+i);
				}
				else
				{
					DataPortalAzul.Text=""+PlayerPrefs.GetInt("Re_Azul_"+i);
					DataPortalRojo.Text=""+PlayerPrefs.GetInt("Re_Rojo_"+i);
				}

				//Tiempo
				float time=0.0f;
				if(PlayerPrefs.GetInt("MiPrimero_"+i)==0)
				{
					time=PlayerPrefs.GetFloat("Time_"+i);
				}
				else
				{
					time=PlayerPrefs.GetFloat("Re_Time_"+i);
				}

				// Splits seconds into m:ss. For example, 210 gives 3 and 30, shown as 3:30, and 65
				// shows as 1:05 because of the 00 pad.
				int minutes = Mathf.FloorToInt(time / 60);
				int seconds = Mathf.FloorToInt(time - minutes * 60);
				string niceTime = string.Format("{0:0}:{1:00}", minutes, seconds);

				DataTime.Text=niceTime;
			}

		}

		// The menu opens on table 1 with only the right arrow shown, the same state MoverDe sets.
		// This is done last because hidden objects are not returned by GameObject.Find.
		TableLvl_2.gameObject.active=false;
		Boton_1.gameObject.active=false;
	
	}
	
	// Update is called once per frame
	void Update () {

		// Moves both tables left at 3 world units per second: table 1 moves while table 2 is right
		// of -100, and table 2 moves until its x reaches 0.
		if(MoverLVL_1 && MoverLVL_2 && TipoMoveMenu==1)
		{
		Debug.Log(DataTableLvl_1.transform.position);

		if(DataTableLvl_2.transform.position.x>-100)
		{
			Vector3 PositionMover = DataTableLvl_1.transform.position;
			PositionMover.x-=Time.deltaTime*3;
			DataTableLvl_1.transform.position=PositionMover;
		}

		Debug.Log(DataTableLvl_2.transform.position);
		if(DataTableLvl_2.transform.position.x>0)
		{
			Vector3 PositionMover = DataTableLvl_2.transform.position;
			PositionMover.x-=Time.deltaTime*3;
			DataTableLvl_2.transform.position=PositionMover;
		}

		}
		
		//FADE
		if(DataFade.Opacity>=0)
		{
			DataFade.Opacity-=Time.deltaTime*0.5f;
		}

		
	}
	/// <summary>
	/// A right swipe goes back to table 1 and a left swipe forward to table 2, each only when
	/// TableLVL is not already at that end. The swipe direction is compared by its string name.
	/// </summary>
	void On_SwipeEnd (Gesture gesture)
	{
		
		if(gesture.swipe.ToString()=="Right")
		{
			
			if(TableLVL>1)
			{
				TableLVL--;
				MoverDe();
			}
		}else if(gesture.swipe.ToString()=="Left"){
			
			if(TableLVL<TotalTableLvl)
			{
				TableLVL++;
				MoverIz();
			}
		}
	}
	/// <summary>
	/// Sets TableLVL to 1 outright, so a direct call and a swipe leave the same state: table 1 and
	/// the right arrow shown, table 2 and the left arrow hidden.
	/// </summary>
	public void MoverDe()
	{
		TableLVL=1;
		TableLvl_1.gameObject.active=true;
		TableLvl_2.gameObject.active=false;
		
		Boton_1.gameObject.active=false;
		Boton_2.gameObject.active=true;
	}
	/// <summary>
	/// Mirror of MoverDe: TableLVL becomes 2, and table 2 and the left arrow are shown.
	/// </summary>
	public void MoverIz()
	{
		TableLVL=2;
		TableLvl_1.gameObject.active=false;
		TableLvl_2.gameObject.active=true;
		
		Boton_1.gameObject.active=true;
		Boton_2.gameObject.active=false;
	}
}
