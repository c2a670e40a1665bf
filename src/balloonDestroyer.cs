/*
 * Reactivates all direct children each time it is enabled and hides itself once it is more than 10
 * units behind the main camera. Barrier-tagged objects switch on both accident colliders when
 * closer than 12 units along the camera's view.
 */
using UnityEngine;

public class balloonDestroyer : MonoBehaviour {
    
    public GameObject AccidentColliderOnbarrierLeft;
    public GameObject AccidentColliderOnbarrierRight;


    void OnEnable()
    {
        foreach(Transform child in transform)
        {

            child.gameObject.SetActive(true);
            
            
           
            
        }
        

    }

    /// <summary>
    ///   Destroying active balloons!! 
    /// </summary>
    public Vector3 viewPos;
	void Update () {
        if (Camera.main != null)
        {
            viewPos = Camera.main.WorldToViewportPoint(transform.position);


            if (viewPos.z < -10)
            {
                gameObject.SetActive(false);
                
            }

            
        }
        // Uses the last computed viewPos, so with no main camera the previous depth decides.
        if (gameObject.tag == "Barrier" && viewPos.z < 12 )
        {
            AccidentColliderOnbarrierRight.SetActive(true);
            AccidentColliderOnbarrierLeft.SetActive(true);
        }


    }

}
