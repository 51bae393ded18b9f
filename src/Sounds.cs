using UnityEngine;
using UnityEngine.UI;
public class Sounds : MonoBehaviour
{
	
	public AudioSource au;
	public AudioClip fire;
    public static Sounds ins;
    // Use this for initialization
    void Start  ()
    {
		// Set in Start rather than Awake, so other scripts' Awake methods still see ins as null.
		ins = this;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	public void Sound ()
    {
	 
	au.PlayOneShot( fire,0.5f);
	}
}
