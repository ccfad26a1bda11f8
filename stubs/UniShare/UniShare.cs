// Stand-in for the UniShare sharing plugin: a component the scenes hold, never called.
using UnityEngine;

public class UniShare : MonoBehaviour
{
}
