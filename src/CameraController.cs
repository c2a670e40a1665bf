using UnityEngine;

/// <summary>
/// Holds the Player and target references. Start and Update are empty.
/// </summary>
public class CameraController : MonoBehaviour {
    public GameObject Player;
    public Transform target;
	// Use this for initialization
	void Start () {
    }
	
	// Update is called once per frame
	void Update () {

	}
}
