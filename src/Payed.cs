using UnityEngine;

/// <summary>
/// Holds no state and does nothing per frame.
/// </summary>
public class Payed : MonoBehaviour
{

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
