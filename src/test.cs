/*
 * Shows GameOverReason once the object stays outside "Base" for about two seconds. Leaving starts
 * a one-second counter, and being inside cancels it.
 */
using UnityEngine;

public class test : MonoBehaviour {


	public GameObject GameOverReason;
	/// <summary>
	/// This is never reset, so ticks from earlier exits count toward the total.
	/// </summary>
	int timer=2;
	// Use this for initialization
	void Start () {
		GameOverReason.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerExit(Collider other){
				if (other.gameObject.name == "Base") {
						InvokeRepeating ("counter", 1f, 1f);
				}

	}
	void OnTriggerStay (Collider other) {

		if (other.gameObject.name == "Base") {
				CancelInvoke ("counter");
		}
		}

	void counter()
	{
		timer--;
		if(timer<=0)
		{
			print("Game Over Hereeeee");
			GameOverReason.SetActive(true);
			CancelInvoke("counter");

		}
	}
	
}
