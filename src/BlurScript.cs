using UnityEngine;

// The camera's blur image effect: windows switch it on and off through enabled.
public class BlurScript : MonoBehaviour {
}
