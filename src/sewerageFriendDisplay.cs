/*
 * Raises this object by 0.53 with iTween and shows one random character from entries 0 to 2 of
 * Swerage_Characters when it is 8 to 10 units ahead of the camera and more than 40 seconds have
 * passed. Once it is more than 7 units behind, the character is hidden and the object lowered by
 * the same amount.
 */
using UnityEngine;

/// <summary>
/// Display Of Those 3 animals on manhole
/// </summary>
public class sewerageFriendDisplay : MonoBehaviour
{

    public GameObject[] Swerage_Characters;
    Vector3 viewPos;
    bool onceUp = false;
    bool onceDown = true;

    float timer = 0;
    int characterNo;
	    void Update ()
	{
        if (Camera.main != null)
        {
            viewPos = Camera.main.WorldToViewportPoint(transform.position);

            
        }

        // timer is reset at each rise, so more than 40 seconds pass between rises.
        timer += Time.deltaTime;

        // onceUp and onceDown alternate, so each rise is paired with exactly one lowering and the
        // same characterNo is hidden.
        if (viewPos.z < 10 && viewPos.z > 8 && !onceUp && timer > 40)
        {

            characterNo = Random.Range(0, 3);

            Swerage_Characters[characterNo].SetActive(true);

        iTween.MoveBy(gameObject, iTween.Hash("y", 0.53f, "easeType", "easeInQuart"));

        onceUp = true;
        onceDown = false;

            timer = 0;
        }

        if (viewPos.z < -7 && !onceDown)
        {
            Swerage_Characters[characterNo].SetActive(false);

            onceUp = false;

            iTween.MoveBy(gameObject, iTween.Hash("y", -0.53f, "easeType", "easeInQuart"));




            onceDown = true;
        }
       
	}
}
