/*
 * A component whose Start method is empty, so attaching it has no effect.
 */
using UnityEngine;

public class LocalizedTexts : MonoBehaviour
{
	private void Start()
	{
	}
}
