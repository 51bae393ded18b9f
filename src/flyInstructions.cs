/*
 * Pauses the game when the flight hint first appears, and resumes it once the player taps.
 */
using UnityEngine;

public class flyInstructions : MonoBehaviour {

	public GameObject flyButton, controlsBtns, playercar;
	void Start () {
		playercar.GetComponent<myPlayController>().turnCarForFlight();
		flyButton.SetActive(true);
		controlsBtns.SetActive(true);
		// Time stays frozen until a button calls flyInstruction.
		Time.timeScale = 0;
	}
	
	public void flyInstruction(){

		Time.timeScale = 1;
		// Hides only the first child of each button, which holds the hint.
		flyButton.transform.GetChild(0).gameObject.SetActive(false);	
		controlsBtns.transform.GetChild(0).gameObject.SetActive(false);	
	}
}
