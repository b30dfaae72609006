/*
 * A bullet held on the z = 0.1 plane that, on any collision or on touching a "LaserColider"
 * trigger, spawns an impact effect, removes the effect after 2 s and destroys itself.
 */
using UnityEngine;

public class OpenPortal : MonoBehaviour {

public GameObject[] BalaChoca;
public int TipoExplo;

	// Use this for initialization
	void Start () {
		//La balas que esplotan.......
		BalaChoca = new GameObject[3];
		// TipoExplo picks one of these three prefabs, so it must be 0, 1 or 2.
		BalaChoca[0] = Resources.Load("Prefab/Balas/BalaChoca_Azul") as GameObject;
		BalaChoca[1] = Resources.Load("Prefab/Balas/BalaChoca_Rojo") as GameObject;
		BalaChoca[2] = Resources.Load("Prefab/Balas/BalaChoca_Amar") as GameObject;

	}
	
	void LateUpdate () {
		
			Vector3 pos = transform.position;
   			 pos.z = 0.1f;
				transform.position = pos;
	}
	
	
	void Update () {
		
		
		}
		
		void  OnCollisionEnter (Collision Bala ) {
			GameObject Preexplo;
				Preexplo = (GameObject) Instantiate(BalaChoca[TipoExplo],transform.position,Quaternion.identity);
				Destroy(Preexplo.gameObject,2);
				Destroy(gameObject);
		}
		
		void OnTriggerEnter ( Collider col ) {
		
				if(col.gameObject.tag == "LaserColider")
				{
				GameObject Preexplo;
				Preexplo = (GameObject) Instantiate(BalaChoca[TipoExplo],transform.position,Quaternion.identity);
				Destroy(Preexplo.gameObject,2);
				
				Destroy(gameObject);
				}
		}
		
		/// <summary>
		/// Same impact and removal as a collision, for when no contact happens.
		/// </summary>
		void DestruirBala()
		{
		GameObject Preexplo;
				Preexplo = (GameObject) Instantiate(BalaChoca[TipoExplo],transform.position,Quaternion.identity);
				Destroy(Preexplo.gameObject,2);
				Destroy(gameObject);
		}
}
