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

    float timmer = 0;
    int Character;
	    void Update ()
	{
        if (Camera.main != null)
        {
            viewPos = Camera.main.WorldToViewportPoint(transform.position);

            
        }

        timmer += Time.deltaTime;

        // Rises only after 40 seconds have passed and while 8 to 10 units ahead, showing one of
        // three characters.
        if (viewPos.z < 10 && viewPos.z > 8 && !onceUp && timmer > 40)
        {

            Character = UnityEngine.Random.Range(0, 3);

            Swerage_Characters[Character].SetActive(true);

        iTween.MoveBy(gameObject, iTween.Hash("y", 0.53f, "easeType", "easeInQuart"));

        onceUp = true;
        onceDown = false;

            timmer = 0;
        }

        // Only the -7 test matters, since any z below -7 is also below -5.
        if (viewPos.z < -5 && viewPos.z < -7 && !onceDown)
        {
            Swerage_Characters[Character].SetActive(false);

            onceUp = false;

            iTween.MoveBy(gameObject, iTween.Hash("y", -0.53f, "easeType", "easeInQuart"));




            onceDown = true;
        }
       
	}
}
