using UnityEngine;

public class Destroy : MonoBehaviour {

    /// <summary>
    /// Removes this object t seconds from now (system messages, relation icons, effects).
    /// </summary>
    public void DestroySelf(float t)
    {
        Invoke("DestroyNow", t);
    }

    void DestroyNow()
    {
        Destroy(gameObject);
    }
}
