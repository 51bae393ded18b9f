/*
 * Moves a projectile forward, removes the cars it hits and keeps the car count in step.
 */
using UnityEngine;

public class bullet : MonoBehaviour {
	public float speed;
	// Use this for initialization
	void Start () {
		// Removes a bullet that hits nothing after 3 seconds.
		Destroy(gameObject,3f);
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate(Vector3.forward * speed * Time.deltaTime);
	}
	
	void OnCollisionEnter(Collision other){
		
	
		if(other.gameObject.tag=="target"){
			myPlayController.no_of_cars -= 1;
			Destroy(other.gameObject);
			// The target is still readable here because Destroy only takes effect at the end of
			// the frame.
			Instantiate(Resources.Load ("FireExplosion") as GameObject,other.gameObject.transform.position, Quaternion.identity);
			
			}
			// The bullet is destroyed on every collision, target or not.
			Destroy(gameObject);
	}
}
