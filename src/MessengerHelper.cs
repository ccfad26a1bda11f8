using UnityEngine;

/// <summary>
/// Lives across scene loads and clears all Messenger listeners after each load.
/// </summary>
public sealed class MessengerHelper : MonoBehaviour
{
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
    public void OnLevelWasLoaded(int unused)
    {
        // Generally a bad practice to do this, usually better to
        // unregister listeners manually. but added for safety.
        Messenger.Cleanup();
    }
}
