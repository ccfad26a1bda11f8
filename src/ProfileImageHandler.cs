/*
 * Shows the player's cached profile picture on this object's Image, falling back to the Android
 * default sprite when it can't be loaded.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProfileImageHandler : MonoBehaviour
{
    public Sprite androidProfilePic, iOSProfilePic; // Default pics
    private Image profileImage;

    // Use this for initialization
    void Start()
    {
        profileImage = GetComponent<Image>();
        // Cached file name is the avatar URL after its last '/', directly under the persistent
        // data path.
        string file_extension = RALVENIXGameConstants.googlePlayerAvatarUrl.Substring(RALVENIXGameConstants.googlePlayerAvatarUrl.LastIndexOf('/') + 1);
        if (ResourceLoader.loadProfile(Application.persistentDataPath + "/" + file_extension) != null)
        {
            profileImage.sprite = ResourceLoader.loadProfile(Application.persistentDataPath + "/" + file_extension);
        }
        else
        {
            profileImage.sprite = androidProfilePic;
        }
    }
}
