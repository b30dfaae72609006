/*
 * Drives a player character held on the z = 0.1 plane: it walks left or right, jumps, bends its
 * spine toward a swipe point, switches between two weapons and fires bullets whose portal shots
 * depend on counters in ControlGlobal. Input comes from keys polled in Update and LateUpdate, from
 * touch callbacks, and from the numeric codes of ChangeWeapon, which also pause, resume, reload,
 * change level and quit. Countdown fields are reduced by Time.deltaTime in Update and gate those
 * actions. Trigger and collision callbacks set the death, exit, wall and landing flags that every
 * input path reads.
 */
using UnityEngine;

public class MiPlayer : MonoBehaviour {
		
		public AudioClip FondoAudio;
		
		private Animator animator;
		/// <summary>
		/// 90 faces the player along +x and -90 along -x; LateUpdate picks the spine target from
		/// this value.
		/// </summary>
		public float yRotation = 90;
		public float leftX;
		private Plane plane = new Plane(Vector3.up, 0);

		
		public float SpeedMove;
		public bool UpdateRot = false;
		public GameObject BalaSalida;
		public GameObject[] BalasTipo;

		public float velocidad ;
		public GameObject[] GlowArma;

		/// <summary>
		/// Only slot 0 is used: seconds left before the next shot is allowed.
		/// </summary>
		public float[] CoolDownArma;
		public GameObject[] Weapons;
		public int WeaponType;
		/// <summary>
		/// Indexed by WeaponType: the force given to a new bullet, 800 for the first weapon and
		/// 2500 for the second.
		/// </summary>
		public int[] WeaponsVelo;

		public bool SwipeOn;
		public Vector3 MoverManos;
		public Transform shoulderL; 
		public Transform shoulderR;
		public Transform Spine;
		public float shoulderControl;
		private Vector3 mouse_pos;
		private Vector3 object_pos;
		private float angle;
	
		/// <summary>
		/// Index into BalasTipo: 0 and 1 are the two portal shots, 3 is the second weapon's shot.
		/// </summary>
		public int TipoShoot;

		/// <summary>
		/// Seconds of jump lockout left; set to 1.3 on each jump and cleared by a landing
		/// collision.
		/// </summary>
		public float CanJump;
		public bool Jumping;
		public bool CanMovePlayer = true;

		public GameObject ControlGlobal;
		public ControlGlobal DataGlobal;
		public bool LeftEnter;
		public bool RightEnter;
		/// <summary>
		/// Seconds left after leaving a "Left" or "Right" trigger before moving that way is allowed
		/// again.
		/// </summary>
		public float PuedeMoveL;
		public float PuedeMoveR;
		private float dist;

		public bool JumpingOp;
		public bool FinalPartida;

		public bool TasMuerto;
		private bool YaMurio;
		public AudioSource[] allAudioSources;

		/// <summary>
		/// While above zero, Update forces leftX to 0 and counts it down; once it runs out,
		/// CanMovePlayer is set true.
		/// </summary>
		public float MovePlayerTime;

		public int TotalPoints;

		
		/// <summary>
		/// Numeric entry point for UI buttons: 1 and 2 pick portal shot 0 or 1 on the first weapon,
		/// 3 picks the second weapon, 4 jumps, 5 fires, 6 pauses, 7 resumes, 8 reloads the level, 9
		/// opens SelectLvl, 10 quits, 11 loads the next level; other values do nothing. Every code
		/// is ignored once TasMuerto is set.
		/// </summary>
		public void ChangeWeapon(int Tipo)
		{
			if(TasMuerto){
				//No hace nada
			}else{
				switch(Tipo)
				{
					case 1:
						if(WeaponType!=0){
							Weapons[0].gameObject.active = true;
							Weapons[1].gameObject.active = false;
							// Each weapon has its own muzzle object, and shots spawn at
							// BalaSalida, so it is looked up again on each switch.
							BalaSalida = GameObject.Find("SalidaBala_0");
						}
						WeaponType = 0;
						TipoShoot = 0;
						DataGlobal.TipoPortal = 0;			
						GlowArma[0].gameObject.active = true;
						GlowArma[1].gameObject.active = false;
					break;
					case 2:
						if(WeaponType!=0){
							Weapons[0].gameObject.active = true;
							Weapons[1].gameObject.active = false;
							BalaSalida = GameObject.Find("SalidaBala_0");
						}
						WeaponType = 0;
						TipoShoot = 1;
						DataGlobal.TipoPortal = 1;
						GlowArma[0].gameObject.active = false;
						GlowArma[1].gameObject.active = true;
					break;
					
					case 3:
						if(WeaponType!=1)
						{
							WeaponType = 1;
							TipoShoot = 3;
							Weapons[0].gameObject.active = false;
							Weapons[1].gameObject.active = true;
							BalaSalida = GameObject.Find("SalidaBala_1");
						}
					break;
				
					case 4:
					// Unlike On_ButtonDown, this path also needs JumpingOp.
					if(CanJump<=0f && JumpingOp && !FinalPartida)
						{
							animator.SetFloat("Jumping",0.99f);
							// Velocity is added, not set: 6 upward plus 3 along the facing, so
							// speed the body already has is kept.
							rigidbody.velocity += new Vector3(0, 6f, 0) + 3*transform.forward;
							CanJump = 1.3f;
							Jumping = true;
							animator.SetBool("TocoPiso",false);
	
						}
					break;
				
					case 5:
					if(CoolDownArma[0]<=0 && !FinalPartida)
						ShootWeapon(TipoShoot);
					break;
					
					case 6:
						GameObject TeloSpan = GameObject.Find("FadeP");
						dfPanel Telon = TeloSpan.GetComponent<dfPanel>();
						Telon.Opacity = 1;
						GameObject TeloSpan2 = GameObject.Find("Paused");
						dfPanel Telon2 = TeloSpan2.GetComponent<dfPanel>();
						Telon2.Opacity = 1;
						
						// allAudioSources is captured once in Awake, so sources created later are
						// not touched here.
						foreach (AudioSource audioS in allAudioSources)
						{
						   audioS.Pause();
						}
						// timeScale 0 stops physics and makes Time.deltaTime 0, which freezes
						// every countdown in Update.
						Time.timeScale =0;
					break;
					
					case 7:
						GameObject TeloSpan3 = GameObject.Find("FadeP");
						dfPanel Telon3 = TeloSpan3.GetComponent<dfPanel>();
						Telon3.Opacity = 0;
						GameObject TeloSpan4 = GameObject.Find("Paused");
						dfPanel Telon4 = TeloSpan4.GetComponent<dfPanel>();
						Telon4.Opacity = 0;
						Time.timeScale =1;
						foreach (AudioSource audioS in allAudioSources)
						{
						   audioS.Play();
						}
					
					break;
					
					case 8:
					// timeScale is global and survives a scene load, so it is reset to 1 before
					// every load or quit.
					Time.timeScale =1;
					Application.LoadLevel(Application.loadedLevelName);
					break;
					
					case 9:
					Time.timeScale =1;
					Application.LoadLevel("SelectLvl");
					break;
					
					case 10:
					Time.timeScale =1;
					Application.Quit();
					break;
					
					case 11:
					Time.timeScale =1;
					// With TipoLvl 4 this loads "Nivel_5".
					int LvlNext = DataGlobal.TipoLvl+1;
					Application.LoadLevel("Nivel_"+LvlNext);
					break;
				
				}
			}
		}
		
		/// <summary>
		/// Finds scene objects by name and loads prefabs from Resources, overwriting any values set
		/// in the Inspector; a missing name leaves a null that later frames dereference.
		/// </summary>
		void Awake(){

			GameObject FindCamMusic =  GameObject.Find("Main Camera");
			FondoAudio = Resources.Load("Sound/Fondo") as AudioClip;
			FindCamMusic.audio.loop = true;
			FindCamMusic.audio.clip= FondoAudio;
			FindCamMusic.audio.Play();
			UpdateRot = false;
			MovePlayerTime = 0;
			CanMovePlayer = true;
			allAudioSources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
			YaMurio = false;
			TasMuerto = false;
			FinalPartida = false;
			JumpingOp = true;
			TotalPoints = 0;
			
			PuedeMoveL  = 0;
			PuedeMoveR  = 0;
			LeftEnter = false;
			RightEnter = false;
			
			Jumping = false;
			CanJump = 0f;
			TipoShoot = 0;
			shoulderControl = 0.8f;
			SwipeOn= false;
			velocidad = 100;
			CoolDownArma = new float[1];
			CoolDownArma[0] = 0;
			WeaponType = 0;
			Weapons = new GameObject[2];
			Weapons[0] =  GameObject.Find("Weapon_1");
			Weapons[1] =  GameObject.Find("Weapon_2");
			Weapons[0].gameObject.active = true;
			Weapons[1].gameObject.active = false;
			WeaponsVelo = new int[2];
			WeaponsVelo[0] = 800;
			WeaponsVelo[1] = 2500;
			GlowArma = new GameObject[2];
			GlowArma[0] =  GameObject.Find("PortalArmaAzul");
			GlowArma[1] =  GameObject.Find("PortalArmaRojo");
			GlowArma[0].gameObject.active = true;
			GlowArma[1].gameObject.active = false;
			BalasTipo = new GameObject[4];
			BalasTipo[0] = Resources.Load("Prefab/Balas/Balas1") as GameObject;
			BalasTipo[1] = Resources.Load("Prefab/Balas/Balas2") as GameObject;
			BalasTipo[2] = Resources.Load("Prefab/Balas/Balas3") as GameObject;
			BalasTipo[3] = Resources.Load("Prefab/Balas/Balas4") as GameObject;
			BalaSalida = GameObject.Find("SalidaBala_0");
			yRotation = 90;
			animator = GetComponent<Animator> ();
			SpeedMove = 5;
			ControlGlobal = GameObject.Find("ControlGlobal");
			DataGlobal = ControlGlobal.GetComponent<ControlGlobal>();
			
		}
		
		void ShootWeapon(int TipoBala)
		{
			// Portal shots need a nonzero count from ToTalesPaCrearAzul or ToTalesPaCrearRojo.
			// TipoBala 3 always fires.
			bool ShootIt = true;
			int PortalesPorCrear = 0;
			if(TipoBala == 1)
			{
				PortalesPorCrear = DataGlobal.ToTalesPaCrearRojo;
				if(PortalesPorCrear==0)
				{
					ShootIt = false;
				}
			}
			else if (TipoBala==0)
			{
				PortalesPorCrear = DataGlobal.ToTalesPaCrearAzul;
				if( PortalesPorCrear == 0)
				{
					ShootIt = false;
				}
			}
			
			if(ShootIt)
			{
				// The cooldown is only checked by the callers, not inside this method.
				CoolDownArma[0] = 0.2f;
				GameObject Bala;
				
				// TipoBala indexes the four loaded bullet prefabs, so it must be 0 to 3.
				Bala = (GameObject)Instantiate(BalasTipo[TipoBala],BalaSalida.transform.position,BalaSalida.transform.rotation);
				// A single push along the bullet's local up axis: 800 with the first weapon, 2500
				// with the second.
				Bala.rigidbody.AddForce(Bala.transform.up*WeaponsVelo[WeaponType]);
				Destroy(Bala.gameObject,2);
				animator.SetBool("Shoot",true);
				// The Shoot animator flag stays set for 0.4 s, then ShootDwon clears it.
				Invoke("ShootDwon",0.4f);
				
			}		
		}
		
		
		
		void On_ButtonDown(string buttonName)
		{
			if(buttonName == "Jump")
			{
				// The cooldown, death and the exit gate this button. JumpingOp is not checked here.
				if(CanJump<=0f && !TasMuerto &&!FinalPartida)
				{
					animator.SetFloat("Jumping",0.99f);
					rigidbody.velocity+= new Vector3(0, 6f, 0) + 3*transform.forward;
					CanJump = 1.3f;
					Jumping = true;
					animator.SetBool("TocoPiso",false);
				}
			}
		}
		
		void On_SwipeEnd(Gesture gesture)
		{
			SwipeOn = false;
		}
		
		/// <summary>
		/// Stores the touch position in screen space; LateUpdate aims the spine at it while SwipeOn
		/// is true.
		/// </summary>
		void On_Swipe(Gesture gesture) {
			SwipeOn = true;
			MoverManos = gesture.position;
		}
		

		void On_TouchStart(Gesture gesture) {
		
		}
		
		
		void ShootDwon()
		{
		animator.SetBool("Shoot",false);
		}
		
		
		
		void Start () {
				float aux= 0;
			for (int i=0;i<50;i++)
			{
				aux = aux+1.554f; 
				Debug.Log(aux);
			}
		}
		 
		/// <summary>
		/// Runs after physics and animation each frame: z is pinned to 0.1, and the spine rotation
		/// set here overrides the animated pose.
		/// </summary>
		void LateUpdate() {
			  Vector3 pos = transform.position;
   				 pos.z = 0.1f;
				transform.position = pos;
			if(Input.GetButtonDown("Jump") && CanJump<=0f  && JumpingOp && !TasMuerto &&!FinalPartida)
				{
					animator.SetFloat("Jumping",0.99f);
					rigidbody.velocity+= new Vector3(0, 6f, 0) + 3*transform.forward;
					CanJump = 1.3f;
					Jumping = true;
					animator.SetBool("TocoPiso",false);

				}
			
			if(SwipeOn && !TasMuerto &&!FinalPartida)
			{
			
				mouse_pos = MoverManos;
	
				mouse_pos.z = 0;
				object_pos = Camera.main.WorldToScreenPoint(transform.position);
				mouse_pos.x = mouse_pos.x - object_pos.x;
				mouse_pos.y = mouse_pos.y - object_pos.y;
				
					// Subtracting 90 makes straight up 0, right -90 and down -180; a touch level
					// with the player on its right gives -90, one straight above gives 0 and is
					// clamped to -30.
					angle = Mathf.Atan2(mouse_pos.y,mouse_pos.x)*Mathf.Rad2Deg-90 ;
					
					if(angle<-160)
					{angle=-160;}
					if(angle>-30) 
					{angle = -30;}
					
					
					if(yRotation == 90 )
					{
					
					Vector3 rot_angle = new Vector3(0,0,angle);
					// Slerp clamps t to 1, so once Time.time exceeds 1.25 s the spine goes
					// straight to the target each frame.
					Spine.transform.rotation = Quaternion.Slerp(Spine.transform.rotation,Quaternion.Euler(rot_angle) , Time.time * shoulderControl);
					
				}
			
					else if(yRotation == -90)
					{
				
					// When facing -x the target turns 180 degrees about y so the same angle bends
					// the spine the mirrored way.
					Vector3 rot_angle = new Vector3(0,-180,angle);
					Spine.transform.rotation = Quaternion.Slerp(Spine.transform.rotation,Quaternion.Euler(rot_angle) , Time.time * shoulderControl);
					
					}
			}
		
		}
		
		
		
		/// <summary>
		/// Called 0.2 s after Update sets Dead, so the flag acts as a short pulse.
		/// </summary>
		void CalcelDead()
		{
			animator.SetBool("Dead",false);
		}
		
		void Update () {
		
		// YaMurio makes the death animation start only once.
		if( TasMuerto && YaMurio == false)
		{
			YaMurio = true;
						animator.SetBool("Dead",true);
						Invoke("CalcelDead",0.2f);
		}
		
		//Mover personajes
		
			if(animator.GetFloat("Jumping")>=0)
			{
			// After a jump the Jumping float falls from 0.99 by elapsed time and stops once it is
			// below zero, about one second later.
			float auxAtras = animator.GetFloat("Jumping") - Time.deltaTime;
			animator.SetFloat("Jumping",auxAtras);
			}
		if(CoolDownArma[0]>0)
			CoolDownArma[0]-=Time.deltaTime;
			
			if(MovePlayerTime>0)
			{
			leftX = 0;
				MovePlayerTime-=Time.deltaTime;
			}
			else
			{
				CanMovePlayer =true;
			 
			}
			// These counters stop just below zero; CanJump set to 1.3 allows a new jump about 1.3
			// s later.
			if(CanJump>=0)
			CanJump-=Time.deltaTime;
			
			if(PuedeMoveL>=0)
			PuedeMoveL-=Time.deltaTime;
			
			if(PuedeMoveR>=0)
			PuedeMoveR-=Time.deltaTime;
			
			// Q, E and R do the same as ChangeWeapon codes 1, 2 and 3.
			if(Input.GetButtonDown("Q") && !TasMuerto &&!FinalPartida)
			{
				if(WeaponType!=0)
				{
					Weapons[0].gameObject.active = true;
					Weapons[1].gameObject.active = false;
					BalaSalida = GameObject.Find("SalidaBala_0");
				WeaponType = 0;
				}
			TipoShoot = 0;
			DataGlobal.TipoPortal = 0;					
			GlowArma[0].gameObject.active = true;
			GlowArma[1].gameObject.active = false;
			}
			
			if(Input.GetButtonDown("E") && !TasMuerto &&!FinalPartida)
			{

			if(WeaponType!=0)
				{
					Weapons[0].gameObject.active = true;
					Weapons[1].gameObject.active = false;
					BalaSalida = GameObject.Find("SalidaBala_0");
					 WeaponType = 0;
				}
			
			
			TipoShoot = 1;
			DataGlobal.TipoPortal = 1;
			GlowArma[0].gameObject.active = false;
			GlowArma[1].gameObject.active = true;
			}
			
			if(Input.GetButtonDown("R") && !TasMuerto &&!FinalPartida)
			{
				if(WeaponType!=1)
				{
					 WeaponType = 1;
					TipoShoot = 3;
					Weapons[0].gameObject.active = false;
					Weapons[1].gameObject.active = true;
					BalaSalida = GameObject.Find("SalidaBala_1");
				}
			}
			
			if(Input.GetButtonDown("F") && CoolDownArma[0]<=0 && !TasMuerto &&!FinalPartida)
			{
			ShootWeapon(TipoShoot);
			}
			
			
			//Nuevo joystick
			if(!TasMuerto &&!FinalPartida && CanMovePlayer)
			{
			//Verifica
				if(Application.platform != RuntimePlatform.Android)
			{
			// On Android, tilting the device gives the horizontal input instead of the axis.
			leftX =  Input.GetAxis ("Horizontal");
			}else
			{		
			leftX =   Input.acceleration.x ;
			}
			
			// Input at or beyond ±0.2 becomes ±1; smaller values are set to 0 in the branches
			// below, so 0.35 walks at full speed and 0.1 stands still.
			if(leftX>=0.2f)
			{
				leftX = 1f;
			}
			if(leftX<=-0.2f)
			{
			leftX = -1f;
			}
			
			if(leftX>0)
			{
				if(leftX<0.2f)
				{
					leftX=0;
				}
				
				// Moving toward +x is blocked while inside a "Left" trigger and for 0.2 s after
				// leaving it.
				if(leftX >=0.2 && LeftEnter == false && PuedeMoveL<=0)
				{
					yRotation = 90;
					transform.eulerAngles = new Vector3(transform.eulerAngles.x, yRotation, transform.eulerAngles.z);
					animator.SetFloat("Speed", leftX);
					// After the turn, local z points along +x, so this moves SpeedMove units per
					// second.
					transform.Translate(0, 0, Time.deltaTime * leftX * SpeedMove);
				}
				else
				{
					animator.SetFloat("Speed", 0);
				}
			}
			
			if(leftX<0)
			{
				if(leftX >-0.2f)
				{
					leftX=0;
				}
				
				
				if (leftX <=-0.2 && RightEnter == false && PuedeMoveR<=0)
				{
				yRotation = -90;
				transform.eulerAngles = new Vector3(transform.eulerAngles.x, yRotation, transform.eulerAngles.z);
				animator.SetFloat("Speed", leftX);
				// leftX is negative here, so the minus sign gives a forward step along the new
				// facing toward -x.
				transform.Translate(0, 0,- Time.deltaTime  *leftX*SpeedMove);
				}
				else
				{
					animator.SetFloat("Speed", 0);
				}
			}
			}else
			{
			// When input is blocked the walk animation stops, except after death.
			leftX = 0;
				if(!TasMuerto && !YaMurio)
				{
					animator.SetFloat("Speed", 0);
				}
				
			}
		}
		
		
		void  OnTriggerEnter ( Collider col ) {
			if(col.gameObject.tag == "Plataforma")
			{
			// Parenting to the platform carries the player along with it; OnTriggerExit clears the
			// parent.
			gameObject.transform.parent = col.transform;
			}
			
			if(col.gameObject.tag == "LaserColider")
			{
				TasMuerto =true;
			}
			
			if(col.gameObject.tag == "PortalSalida")
			{
				FinalPartida =true;
			}
			
			if(col.gameObject.tag == "EnergyPoint")
			{
				// From TipoLvl 19 on, every EnergyPoint with the touched one's name is destroyed
				// together; TotalPoints still rises by one per touch.
				if(DataGlobal.TipoLvl >=19)
				{//los puntos de energia compartes
					
					string Objetivo = col.gameObject.name;
					
					foreach (GameObject Puntos in GameObject.FindGameObjectsWithTag("EnergyPoint")) {
					
						if(Puntos.gameObject.name == Objetivo)
					{
							Destroy (Puntos.gameObject);
						}
					}
				}
				else
				{
						Destroy (col.gameObject);
				}
				TotalPoints++;
			}
			
			if(col.gameObject.tag == "Left")
			{
				LeftEnter = true;
			}
			
			if(col.gameObject.tag == "Right")
			{
				RightEnter = true;
			}
		}
		
				void  OnTriggerExit ( Collider col ) {
					if(col.gameObject.tag == "Plataforma")
				{
				gameObject.transform.parent = null;
				}
			
			if(col.gameObject.tag == "Left")
			{
				LeftEnter = false;
				PuedeMoveL = 0.2f;
			}
			
			if(col.gameObject.tag == "Right")
			{
				RightEnter = false;
				PuedeMoveR = 0.2f;
			}
		}
		
		void  OnTriggerStay ( Collider col ) {
			// Re-sets the flags on each physics step, so leaving one of two overlapping triggers
			// does not unblock movement.
			if(col.gameObject.tag == "Left")
			{
				LeftEnter = true;
			}
			
			if(col.gameObject.tag == "Right")
			{
				RightEnter = true;
			}
		}
		
		
		void OnCollisionEnter(Collision collision) {
			
			JumpingOp = true;
			// Any collision counts as a landing and clears the jump lockout at once.
			if(Jumping)
				{
					Jumping = false;
					CanJump = 0;
				}
				// Jumping is false here in every case, so TocoPiso is set on each collision, walls
				// included.
				if(Jumping==false)
				{
					animator.SetBool("TocoPiso",true);
				}			
		}
		
		void OnCollisionStay(Collision col)
		{
			
			JumpingOp = true;
		}
		
		
		
		void OnCollisionExit(Collision col)
		{
		}
		
		
		//- PArte nueva para relentizar apgetar el laser ---
		public void MuertoPorLaser()
		{
			// Has no effect once the exit portal is reached or the player is already dead.
			if(TasMuerto == false && FinalPartida == false)
			{
				TasMuerto =true;
			}
		}
}
