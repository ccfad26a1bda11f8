using UnityEngine;

/// <summary>
/// Start and Update have empty bodies, so this component runs nothing per frame.
/// </summary>
public class ScoringSystem : MonoBehaviour
{
    private Tree tree;

	// Use this for initialization
	void Start ()
    {
	    
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
