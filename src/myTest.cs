/*
 * Moves this object toward target at speed units per second each frame. After 3.95 s it swings the
 * object named "door" to 120 degrees on y. At 4 s it sets the Animator bool "set" and picks a y
 * angle from the loaded scene index.
 */
using UnityEngine;
using System.Timers;
using UnityEngine.Advertisements;
public class myTest : MonoBehaviour {
	
	public int speed;
	public Transform target;
	// Use this for initialization
	void Start () {
		Invoke ("door", 3.95f);
		Invoke ("secondAnim", 4f);
	}
	
	// Update is called once per frame
	void Update () {
		transform.position = Vector3.MoveTowards (transform.position, target.position, speed * Time.deltaTime);
	}
	
	void secondAnim() {
		GetComponent<Animator>().SetBool ("set", true);
		if(Application.loadedLevel==1)
		{
			transform.localEulerAngles=new Vector3(transform.eulerAngles.x,270,transform.eulerAngles.z);
		}
		// Scene 1 gets 270, scenes 2, 3, 5, 6 and 7 get 180, and scenes 4, 8, 9 and 10 get 90. Any
		// other scene keeps its heading.
		if(Application.loadedLevel==2||Application.loadedLevel==3 
		   || Application.loadedLevel==5
		   ||Application.loadedLevel==6 ||Application.loadedLevel==7 
		   )
		{	
			transform.localEulerAngles=new Vector3(transform.eulerAngles.x,180,transform.eulerAngles.z);
		}
		if(Application.loadedLevel==4 || Application.loadedLevel==8 
		   ||Application.loadedLevel==9 ||Application.loadedLevel==10)
		{	
			transform.localEulerAngles=new Vector3(transform.eulerAngles.x,90,transform.eulerAngles.z);
		}
	}
	
	void door () {
		GameObject.Find ("door").transform.localEulerAngles = new Vector3 (GameObject.Find ("door").transform.eulerAngles.x, 120, GameObject.Find ("door").transform.eulerAngles.z);
	}
}
