// Stand-in for the ParticleSpiralEffect script: a component the scenes hold, never called.
using UnityEngine;

public class ParticleSpiralEffect : MonoBehaviour
{
}
