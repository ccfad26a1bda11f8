/*
 * Keeps a single instance of this object alive across scene loads and stores an on/off flag in
 * PlayerPrefs, so the PNS component is turned back on in Awake whenever a previous run enabled it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using MyGame;

public class PNSManager : MonoBehaviour
{
    public static PNSManager instance;
    public PNS pnsScript;


    public static int PNSActivated
    {
        get { return PlayerPrefs.GetInt("PNSActivated", 0); }
        set { PlayerPrefs.SetInt("PNSActivated", value); }
    }

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);


            if (PNSActivated == 1)
            {
                EnablePNSScript();
            }
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }


    }

    /// <summary>
    /// Enables the component and sets the flag to 1, so later launches re-enable it.
    /// </summary>
    public void EnablePNSScript()
    {
        pnsScript.enabled = true;
        PNSActivated = 1;
    }
}
