/*
 * Runs a level, with per-level settings read from PlayerPrefs under keys suffixed by TipoLvl and
 * UI objects bound by name in Awake and Start. Each frame Update counts down the timer, colors
 * collected points and fades the overlay. It watches the player's MiPlayer flags: TasMuerto leads
 * to a scene reload, and FinalPartida animates the final time and saves a record. Awake writes the
 * Time_2 key that Start reads, and Start needs Timer and GUIFade already assigned.
 */
using UnityEngine;

public class ControlGlobal : MonoBehaviour
{

	public int TotalPortalBlue = 0;
	public int TotalPortalRed = 0;
	public int TotalPortalCan = 0;

	public int PortalOpenNow = 0;

	public GameObject[] Portales;
	public int TotalPortales = 0;
	public float CanPortaTeleport = 0;
	public GameObject[] PortalesObj;

	public int TipoPortal = 0;
	public float CreatePortal = 0;

	public float TimeIn = 0;
	public GameObject Timer;
	public dfTextbox DataText;

	public GameObject GUIFade;
	public dfPanel DataFade;

	public GameObject[] PointStack;
	public dfLabel[] DataPoint;

	public GameObject MainPlayer;
	public MiPlayer DataPlayer;

	public GameObject SalidaPortal;

	public bool SeTermino = false;

	public int TipoLvl = 0;

	public float TimeFinal = 0;
	public float TimeFinalIni = 0;
	public int Incrementar = 15;
	public GameObject GUIEND;
	public dfPanel DataEND;
	public GameObject TextInFinal;
	public dfTextbox DataTextFinal;
	public bool FinTotalTIme = false;

	public GameObject TPBLUE;
	public dfTextbox DataTPBLUE;

	public GameObject TPRED;
	public dfTextbox DataTPRED;

	public bool GuardarMiRecod = false;

	public GameObject MaxAzulC;
	public dfTextbox DataMaxAzulC;

	public GameObject MaxRojoC;
	public dfTextbox DataMaxRojoC;

	public int ToTalesPaCrearAzul = 0;
	public int ToTalesPaCrearRojo = 0;

	public GameObject TexturePortalAzul;
	public GameObject TexturePortalRojo;
	public dfTextureSprite DataTexturePortalAzul;
	public dfTextureSprite DataTexturePortalRojo;

	/*Cargador para dimension*/
	private GameObject LuzDimen_1;
	private GameObject LuzDimen_2;
	public int CameraRotation = 0;

	/// <summary>
	/// Toggles between two states held in CameraRotation. From 0 it rolls Main Camera to z 180 and
	/// shows Light_2 instead of Light_1, and from 1 it returns to z 0 with Light_1. It relies on
	/// Awake having found both lights, which happens only when TipoLvl is 19 or more.
	/// </summary>
	public void CameraCambiar(){
		GameObject Camara = GameObject.Find("Main Camera");
		Vector3 rota = Camara.transform.eulerAngles;
		
		if(CameraRotation == 0){
			CameraRotation = 1;
			rota.z = 180;
			Camara.transform.eulerAngles = rota;

			LuzDimen_2.gameObject.active = true;
			LuzDimen_1.gameObject.active = false;

		}
		else if(CameraRotation == 1){
			CameraRotation = 0;
			rota.z = 0;

			LuzDimen_2.gameObject.active = false;
			LuzDimen_1.gameObject.active = true;
			Camara.transform.eulerAngles = rota;
		}
	}

	void Awake () {
		if(TipoLvl >= 19){
			LuzDimen_1 = GameObject.Find("Light_1");
			LuzDimen_2 = GameObject.Find("Light_2");
			// Light_2 starts hidden so the unrotated view uses Light_1.
			LuzDimen_2.gameObject.active = false;
		}
		CameraRotation = 0;
		
		// Stores fixed values for level 2 on every Awake: the activity flag, 3 blue and 3 red
		// portals, and 60 seconds.
		PlayerPrefs.SetInt("Actividad_2",1);//Forzar
		PlayerPrefs.SetInt("PortalAzul_2",3);
		PlayerPrefs.SetInt("PortalRojo_2",3);
		PlayerPrefs.SetFloat("Time_2", 60f);

		TotalPortalBlue = 0;
		TotalPortalRed = 0;
		Incrementar = 15;
		FinTotalTIme = false;

		SalidaPortal = GameObject.Find("ActivePortal");
		// Hidden until Update sees TotalPoints reach 5. It is found first because GameObject.Find
		// only returns active objects.
		SalidaPortal.gameObject.active = false;

		MainPlayer = GameObject.Find("Player");
		DataPlayer = MainPlayer.GetComponent<MiPlayer>();

		GUIEND = GameObject.Find("PanelEnd");
		DataEND = GUIEND.GetComponent<dfPanel>();
		TextInFinal = GameObject.Find("TextInFinal");
		DataTextFinal = TextInFinal.GetComponent<dfTextbox>();

		TPBLUE = GameObject.Find("TPBLUE");
		DataTPBLUE = TPBLUE.GetComponent<dfTextbox>();

		TPRED = GameObject.Find("TPRED");
		DataTPRED = TPRED.GetComponent<dfTextbox>();

		// Portal allowances for this level, shown in the MaxAzulC_ and MaxRojoC_ textboxes; absent
		// keys read as 0.
		ToTalesPaCrearAzul = PlayerPrefs.GetInt("PortalAzul_"+TipoLvl);
		ToTalesPaCrearRojo = PlayerPrefs.GetInt("PortalRojo_"+TipoLvl);

		MaxAzulC = GameObject.Find("MaxAzulC_"+TipoLvl);
		DataMaxAzulC = MaxAzulC.GetComponent<dfTextbox>();
		DataMaxAzulC.Text = ""+ToTalesPaCrearAzul;

		MaxRojoC = GameObject.Find("MaxRojoC_"+TipoLvl);
		DataMaxRojoC = MaxRojoC.GetComponent<dfTextbox>();
		DataMaxRojoC.Text = ""+ToTalesPaCrearRojo;

		TexturePortalAzul = GameObject.Find("TexturePortalAzul_"+TipoLvl);
		DataTexturePortalAzul = TexturePortalAzul.GetComponent<dfTextureSprite>();

		TexturePortalRojo = GameObject.Find("TexturePortalRojo_"+TipoLvl);
		DataTexturePortalRojo = TexturePortalRojo.GetComponent<dfTextureSprite>();

	}

	void Start(){
		TimeFinalIni = 0;
		TimeFinal = 0;
		SeTermino = false;
		TimeIn = PlayerPrefs.GetFloat("Time_"+TipoLvl);
		CreatePortal = 0;
		TipoPortal = 0;
		CanPortaTeleport = 0;
		TotalPortales = 0;
		PortalOpenNow = 0;

		TotalPortalCan = 1; // Colocar 1.
		DataText = Timer.GetComponent<dfTextbox>();

		DataFade = GUIFade.GetComponent<dfPanel>();
		// The screen starts fully covered, and Update fades it out while the player is alive and
		// not finished.
		DataFade.Opacity = 1;

		// Five labels, Point_1 to Point_5, which Update colors according to TotalPoints.
		PointStack = new GameObject[5];
		PointStack[0] = GameObject.Find("Point_1");
		PointStack[1] = GameObject.Find("Point_2");
		PointStack[2] = GameObject.Find("Point_3");
		PointStack[3] = GameObject.Find("Point_4");
		PointStack[4] = GameObject.Find("Point_5");

		DataPoint = new dfLabel[5];
		DataPoint[0] = PointStack[0].GetComponent<dfLabel>();
		DataPoint[1] = PointStack[1].GetComponent<dfLabel>();
		DataPoint[2] = PointStack[2].GetComponent<dfLabel>();
		DataPoint[3] = PointStack[3].GetComponent<dfLabel>();
		DataPoint[4] = PointStack[4].GetComponent<dfLabel>();

	}

	void Restaurar ()
	{
		// Reloads the current scene; it is called by name through Invoke.
		Application.LoadLevel(Application.loadedLevelName);
	}

	void Update ()
	{
		if(DataPlayer.TasMuerto && DataPlayer.FinalPartida == false){ //Es decir como el tiempo si llego a 0

			// SeTermino makes the one-second reload get scheduled only once while the overlay
			// fades in.
			if(!SeTermino){
				Invoke("Restaurar",1.0f);
				SeTermino = true;
			}
			// The check lets opacity pass 1 by one step, after which the else branch pins it to 1.
			if(DataFade.Opacity <= 1){
				DataFade.Opacity += Time.deltaTime * 0.8f;
			}
			else{
				DataFade.Opacity = 1;
			}
		}

		if(DataPlayer.FinalPartida == true){
			// A TimeFinal of 0 means it has not been computed yet. Elapsed time is the level's
			// starting time minus what remains: 60 s start with 22.5 left gives 37.5.
			if(TimeFinal == 0){
				TimeFinal = PlayerPrefs.GetFloat("Time_"+TipoLvl) - TimeIn;
				DataTPBLUE.Text = ""+TotalPortalBlue;
				DataTPRED.Text = ""+TotalPortalRed;
			}
			// The shown counter chases TimeFinal with a growing step, deltaTime times Incrementar,
			// which starts at 15 and rises by 1 per frame. Once reached it is clamped, and
			// GuardarMiRecod lets the record be saved once.
			if(TimeFinalIni >= TimeFinal){
				TimeFinalIni = TimeFinal;
				if(GuardarMiRecod == false){
					GuardarRecord(TimeFinal);
				}
			}
			else{
				TimeFinalIni += Time.deltaTime * Incrementar;
				Incrementar++;
			}
			if(FinTotalTIme == false){
				// Formats as mm:ss:fff, so 75.25 s becomes 1 min, 15 s, 250 ms, shown as
				// "01:15:250".
				int minutes = Mathf.FloorToInt(TimeFinalIni / 60f);
				int seconds = Mathf.FloorToInt(TimeFinalIni - minutes * 60);
				float milliseconds = TimeFinalIni*1000;
				milliseconds %= 1000;
				string niceTime = string.Format("{0:00}:{1:00}:{2:000}", minutes,seconds,milliseconds);
				DataTextFinal.Text = ""+niceTime;
			}
			// The clamp assigns TimeFinal exactly, so this equality holds and the final text stops
			// updating.
			if(TimeFinalIni == TimeFinal){
				FinTotalTIme = true;
			}
			if(DataFade.Opacity <= 1){
				DataFade.Opacity += Time.deltaTime * 0.5f;
				DataEND.Opacity += Time.deltaTime * 0.5f;
			}
			else{
				DataFade.Opacity = 1;
				DataEND.Opacity = 1;
			}
		}

		int TotalPoints = DataPlayer.TotalPoints;
		// Each case only sets the label matching the current count, and earlier labels stay green
		// from previous frames. Reaching 5 reveals ActivePortal.
		switch(TotalPoints){
			case 1:DataPoint[0].BackgroundColor = Color.green;
				break;
			case 2:DataPoint[1].BackgroundColor = Color.green;
				break;
			case 3:DataPoint[2].BackgroundColor = Color.green;
				break;
			case 4:DataPoint[3].BackgroundColor = Color.green;
				break;
			case 5:DataPoint[4].BackgroundColor = Color.green;
				SalidaPortal.gameObject.active = true;
				break;
		}

		if(DataFade.Opacity >=0 && DataPlayer.FinalPartida == false && DataPlayer.TasMuerto == false){
			DataFade.Opacity -= Time.deltaTime;
		}
		
		// When the countdown hits zero it is clamped and TasMuerto is set, which starts the reload
		// path on the next frame.
		if(TimeIn > 0){
			TimeIn -= Time.deltaTime;
		}
		else{
			TimeIn = 0;

			DataPlayer.TasMuerto = true;
		}
		int minutesLeft = Mathf.FloorToInt(TimeIn / 60f);
		int secondsLeft = Mathf.FloorToInt(TimeIn - minutesLeft * 60);
		float millisecondsLeft = TimeIn*1000;
		millisecondsLeft %= 1000;
		string niceTimeLeft = string.Format("{0:00}:{1:00}:{2:000}", minutesLeft,secondsLeft,millisecondsLeft);
		DataText.Text = ""+niceTimeLeft;

		// These cooldowns tick down until just below zero and then stay there.
		if(CanPortaTeleport >= 0){
			CanPortaTeleport -= Time.deltaTime;
		}

		if(CreatePortal >= 0){
			CreatePortal -= Time.deltaTime;
		}
	}

	/// <summary>
	/// Unlocks the next level through Actividad_ with TipoLvl + 1. The first clear stores its time
	/// and portal counts. Later clears replace the record when the time is lower, or when it is
	/// equal and either the blue or the red count is lower.
	/// </summary>
	void GuardarRecord(float TimeFinal){
		GuardarMiRecod = true;
		int MiPrimero = PlayerPrefs.GetInt("MiPrimero_"+TipoLvl);
		int Re_Azul = PlayerPrefs.GetInt("Re_Azul_"+TipoLvl);
		int Re_Rojo = PlayerPrefs.GetInt("Re_Rojo_"+TipoLvl);
		float MiTime = TimeFinal;
		float Re = PlayerPrefs.GetFloat("Re_Time_"+TipoLvl);

		int TipoNext = TipoLvl + 1;
		PlayerPrefs.SetInt("Actividad_"+TipoNext,1);
		if(MiPrimero == 0){
			PlayerPrefs.SetInt("MiPrimero_"+TipoLvl,1);
			PlayerPrefs.SetInt("Re_Azul_"+TipoLvl,TotalPortalBlue);
			PlayerPrefs.SetInt("Re_Rojo_"+TipoLvl,TotalPortalRed);
			PlayerPrefs.SetFloat("Re_Time_"+TipoLvl,MiTime);
		}
		else{
			if(MiTime < Re){
				PlayerPrefs.SetInt("Re_Azul_"+TipoLvl,TotalPortalBlue);
				PlayerPrefs.SetInt("Re_Rojo_"+TipoLvl,TotalPortalRed);
				PlayerPrefs.SetFloat("Re_Time_"+TipoLvl,MiTime);
			}
			else if((MiTime == Re) && ((TotalPortalBlue < Re_Azul) || (TotalPortalRed < Re_Rojo))){
				PlayerPrefs.SetInt("Re_Azul_"+TipoLvl,TotalPortalBlue);
				PlayerPrefs.SetInt("Re_Rojo_"+TipoLvl,TotalPortalRed);
				PlayerPrefs.SetFloat("Re_Time_"+TipoLvl,MiTime);
			}
		}

	}

}
