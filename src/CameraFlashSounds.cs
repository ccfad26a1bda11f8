using UnityEngine;

public class CameraFlashSounds : MonoBehaviour {
	public AudioClip flashSound;

	public CameraFlashSounds()
	{

	}
	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
		// One chance in 20 each frame, since Range(0,20) returns 0 to 19.
		if(Random.Range(0,20)==2)
		{
			AudioManager.PlayAudio(flashSound);
		}
	}
}
