/*
 * Keeps one object alive across scene loads that listens for "DownloadResponse" messages and,
 * while the Preloader scene is active, sets the preloader's progress to 35.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BroadCastMessage : MonoBehaviour
{
    public static BroadCastMessage instance;

    public void Awake()
    {
        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
        else if (instance != this)
        {
            // A later duplicate destroys itself, so only the first instance stays registered.
            Destroy(gameObject);
        }
    }

    void OnEnable()
    {
        Messenger.AddListener<string>("DownloadResponse", new Callback<string>(UpdateProgressBar));
        Messenger.MarkAsPermanent("DownloadResponse");
    }

    void OnDisable()
    {
        Messenger.RemoveListener<string>("DownloadResponse", UpdateProgressBar);
    }

    public void UpdateProgressBar(string response)
    {
        Debug.LogError("UpdateProgressBar:::::::::::::" + response + ":" + SceneManager.GetActiveScene().name);
        // In any other scene the response is only logged.
        if (SceneManager.GetActiveScene().name == MyGame.GameScenes.Preloader.ToString())
        {
            PreloaderScript.instance.UpdateProgress(35);
        }
    }
}
