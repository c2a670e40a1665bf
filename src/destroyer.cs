/*
 * While a main camera exists, moves this car toward negative local z at MoveSpeed units per second
 * and deactivates it when it is more than 5 units behind or 45 ahead of the camera. Each enable
 * schedules a horn seven seconds later.
 */
using UnityEngine;
/// <summary>
/// Destroying car i.e No.. car after passing
/// </summary>
public class destroyer : MonoBehaviour
{

    public Vector3 viewPos;
    public float MoveSpeed = 10;
    AudioSource audioSource;

    static bool once = false;
    void Awake()
    {
        audioSource = GetComponent<AudioSource>();

    }

    void OnEnable()
    {

        // Each enable schedules its own horn, so a car that is reactivated honks again.
        Invoke("CarHorn", 7);
       
    }

    void CarHorn(){
        audioSource.Play();
    }
    void Update()
    {
        if (Camera.main != null)
        {
            viewPos = Camera.main.WorldToViewportPoint(transform.position);


            if (viewPos.z < -5 || viewPos.z > 45)
            {
                gameObject.SetActive(false);
            }

            // tempering with the rotation because car moving on wrong side :(

            if (viewPos.z < 30 && viewPos.z > 29.5f && gameObject.activeSelf)
            {

                // Inside the half-unit band near 30 units ahead, the car is set to face 180
                // degrees locally; later frames in the band set the same value again.
                transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, 180, transform.localEulerAngles.z);
            }

            transform.localPosition -= Vector3.forward * Time.deltaTime * MoveSpeed;



        }

    }


}
