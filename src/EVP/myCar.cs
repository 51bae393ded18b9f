/*
 * Handles the player car's shooting and trigger pickups. Start applies the saved volume and clears
 * EngineScript.racePressed. Update fires on Left Control, at most once per fireRate seconds.
 * Trigger contacts set static flags on myPlayController or EngineScript.
 */
using UnityEngine;
 
namespace EVP
{
	public class myCar : MonoBehaviour
	{
		public GameObject bullet;
		public float fireRate = 0.5f;
		public AudioClip fireSound;
		AudioSource audio;
		private bool isAd;
		private float nextFire;
		private bool racePressedSpeed;
		void Start()
		{
			racePressedSpeed=false;
			EngineScript.racePressed=false;
			// A missing "volume" key defaults to 1, so sound stays on.
			if (PlayerPrefs.GetInt("volume",1)==1) {
			  	AudioListener.volume = 1;
			} else {
				AudioListener.volume = 0;
			}
			audio = GetComponent<AudioSource>();
			
		}
		void Update()
		{
			// After a speed-up pickup, this forces racePressed true every frame.
			if (racePressedSpeed) {
				EngineScript.racePressed=true;
			}
			if (Input.GetKeyDown(KeyCode.LeftControl) && Time.time > nextFire)
			{
				  // The cooldown starts even when fire spawns nothing because isCar is false. With
				  // fireRate 0.5 and a press at 3.0, the next shot is allowed after 3.5.
				  nextFire = Time.time + fireRate;
				 fire();
			}
		}
		public void fire()
		{
			if (myPlayController.isCar) {
						Instantiate(this.bullet, GameObject.Find ("muzzle").transform.position, this.transform.rotation);
				audio.PlayOneShot(fireSound, 1f);
			}
		}
		void OnTriggerStay(Collider other){
		
		}
		
		void OnCollisionEnter(Collision other) {
			
		}

		void OnTriggerEnter(Collider other){
			if(other.gameObject.name=="finish"){
				myPlayController.isLevelComplete = true;
			}
			if (other.gameObject.CompareTag ("speedUp")) {
				racePressedSpeed=true;
				Destroy (other.gameObject);
			}
			if (other.gameObject.CompareTag ("fly")) {
				other.gameObject.GetComponent<flyInstructions>().enabled=true;
			}
		}
		void levelFail()
		{
			if (isAd) {
				myPlayController.isGameOver = true;
				isAd=false;
			}
		}
	}
}
