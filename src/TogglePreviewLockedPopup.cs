/*
 * Shows this popup object for three seconds each time it is requested while hidden.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class TogglePreviewLockedPopup : MonoBehaviour
{
    public GameObject PopUp;
    public TogglePreviewLockedPopup()
    {
        
    }

    public void TurnOnPopup()
    {
        // Calls while it is already shown return early, so no second hide timer is started.
        if (gameObject.activeSelf)
        {
            return;
        }
        else
        {
            if (!gameObject.activeSelf)
            {
                gameObject.SetActive(true);
                StartCoroutine(TurnOffPopup());
            }
        }
    }

    IEnumerator TurnOffPopup()
    {
        yield return new WaitForSeconds(3);
        gameObject.SetActive(false);
    }
}
