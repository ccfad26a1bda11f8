/*
 * Waits one frame after Start, then sets the Scrollbar on this object to value 1.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;


public class ScrollAdjust : MonoBehaviour
{
   Scrollbar bar;

   public IEnumerator Start()
   {
       Debug.Log("Now its called");
       yield return null;
       bar = GetComponent<Scrollbar>();
       bar.value = 1;
       Debug.Log("Now its setted");

   }
}
