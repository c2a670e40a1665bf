/*
 * Waits until the end of the first frame, then loads the scene named Home.
 */
using UnityEngine;
using System.Collections;

public class AutoSceneSwitch : MonoBehaviour {

	IEnumerator Start () {
		
		yield return new WaitForEndOfFrame();
		Application.LoadLevel("Home");
	}
}
