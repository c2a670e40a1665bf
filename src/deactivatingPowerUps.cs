/*
 * Hides this power-up when it lies between 6 and 8 units behind the main camera, measured along
 * the camera's view.
 */
using UnityEngine;

/// <summary>
/// Destroying power ups after collecting
/// </summary>
public class deactivatingPowerUps : MonoBehaviour {



    public Vector3 viewPos;
    void Update()
    {
        if (Camera.main != null)
        {
            viewPos = Camera.main.WorldToViewportPoint(transform.position);


            if (viewPos.z < -6 && viewPos.z> -8)
            {
                if(gameObject.activeSelf)
               gameObject.SetActive(false);
            }
        }
    }

}
