/*
 * Adds a count to the TotalBalloons total saved in PlayerPrefs; a missing key starts from 0.
 */
using UnityEngine;


/// <summary>
/// COINS MANAGEMENT
/// </summary>

public class AddBalloons : MonoBehaviour {

	public void Add (int balloons)
	{
			PlayerPrefs.SetInt("TotalBalloons", ( PlayerPrefs.GetInt ("TotalBalloons") + balloons ) );
	}
}
