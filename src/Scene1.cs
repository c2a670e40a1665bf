/*
 * Each frame, copies the lateral positions of LeftLimit and RightLimit into left and right,
 * reading z when this object faces about 90 or 270 degrees and x when it faces about 0 or 180. The
 * static instance exposes these limits to other code.
 */
using UnityEngine;

/// <summary>
/// To set platform limits for the player so( Player Can not fall )
/// </summary>
public class Scene1 : MonoBehaviour
{
   
    public GameObject LeftLimit;
    public GameObject RightLimit;

    public float left;
    public float right;

    public static Scene1 instance;
	/// <summary>
	/// instance is only assigned in Start, so code that reads it before then sees whatever was
	/// stored earlier.
	/// </summary>
	void Start () {
        instance = this;	
	}
	

	void Update () {


       
#region Uneven Turns!
        // Each band spans two degrees around a right angle; between bands, for example at 45
        // degrees, nothing is updated and the last limits stay.
        if (transform.eulerAngles.y < 271)
        {
            if (transform.eulerAngles.y > 269)
            {

                left = LeftLimit.transform.position.z;
                right = RightLimit.transform.position.z;
            }
        }

        if (transform.eulerAngles.y < 181)
        {
            if (transform.eulerAngles.y > 179)
            {

                left = LeftLimit.transform.position.x;
                right = RightLimit.transform.position.x;

            }
        }

        if (transform.eulerAngles.y < 91)
        {
            if (transform.eulerAngles.y > 89)
            {
                left = LeftLimit.transform.position.z;
                right = RightLimit.transform.position.z;

            }
        }


        // eulerAngles.y is never negative, so the band around 0 is below 1 or above 359.
        if (transform.eulerAngles.y < 1f || transform.eulerAngles.y > 359f)
        {
            if (transform.eulerAngles.y > -1)
            {
                left = LeftLimit.transform.position.x;
                right = RightLimit.transform.position.x;

            }
        }
#endregion 


    }
}
