using UnityEngine;
using UnityEngine.UI;

//This script handles the small UI functionality that has to do with the PlayService
public class OptionSignIn : MonoBehaviour {

	//Two sprites, one for sign In, one for Sign Out.
	public Sprite gSignIn;
	public Sprite gSignOut;

	//The current image on the menu
	public Image googleBtn;

	//When this is enabled we should verify the right image shows up
	void OnEnable () {
		// The sprite is chosen on each enable, so the button shows sign-out while signed in and
		// sign-in otherwise.
		if (GameServicesHelper.isAuthenticated ())
			googleBtn.sprite = gSignOut;
		else
			googleBtn.sprite = gSignIn;
	}
	
}
