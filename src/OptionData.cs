using UnityEngine;

public class OptionData : MonoBehaviour {
    /// <summary>
    /// RoleAni reads ID as the worker's index into the GameData.Npc arrays.
    /// </summary>
    public int ID;
    public int ID2;

    // Use this for initialization
    void Start() {
    }

    // Update is called once per frame
    void Update() {
    }
}
