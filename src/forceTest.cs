/*
 * While Q is held, this pushes the body up and turns gravity off.
 */
using UnityEngine;

public class forceTest : MonoBehaviour {
	private float force = 50f;
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKey(KeyCode.Q))
        {
            // Applies a new 50 unit impulse every frame, so the lift grows with the frame rate.
            GetComponent<Rigidbody>().AddForce(Vector3.up * force, ForceMode.Impulse);
            GetComponent<Rigidbody>().useGravity = false;
        } else
            GetComponent<Rigidbody>().useGravity = true;
    }
}
