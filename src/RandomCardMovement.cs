/*
 * Makes the object wobble endlessly. Each run of randomMove picks a random rotation of up to 0.4
 * degrees per axis and applies it every 0.05 s for 20 to 79 steps, then starts a fresh run with a
 * new direction.
 */
using System.Collections;
using UnityEngine;

public class RandomCardMovement : MonoBehaviour
{
    #region PublicVariables

    #endregion PublicVariables

    #region PrivateVariables
    private RectTransform rt;
    #endregion PrivateVariables

    #region MonoBehaviourMethods
    private void Start()
    {
        rt = gameObject.GetComponent<RectTransform>();
        StartCoroutine(randomMove());
    }
    #endregion MonoBehaviourMethods

    #region PrivateMethods

    private IEnumerator randomMove()
    {
        Vector3 rotateTo = new Vector3(Random.Range(-0.4f, 0.4f), Random.Range(-0.4f, 0.4f), Random.Range(-0.4f, 0.4f));

        int quarterCircle = (int)Random.Range(20, 80);
        for (int i = 0; i < quarterCircle; i++)
        {
            rt.Rotate(rotateTo);
            yield return new WaitForSeconds(0.05f);
        }
        // The current coroutine finishes right after starting its successor.
        StartCoroutine(randomMove());
    }

    private void OnEnable()
    {
    }
    #endregion PrivateMethods
}
