using UnityEngine;

// The camera's water-wave image effect: switched on and off through enabled.
public class WaterWaveScript : MonoBehaviour {
}
