/*
 * Shows one random animal when this object comes within 15 units in front of the main camera, and
 * hides it once the object is 6 to 8 units behind.
 */
using UnityEngine;

public class MOving_Animals : MonoBehaviour {
	bool once;
    private Vector3 viewPos;
    /// <summary>
    /// The animal this instance showed, which it hides again.
    /// </summary>
    private int placeValue;

    public GameObject[] movingCharacters;
    public ParticleSystem iceEffect;

    public static MOving_Animals instance;

	void Start(){
        instance = this;
	}

	void Update()
    {
		if (Camera.main != null) {
			viewPos = Camera.main.WorldToViewportPoint (transform.position);

			// once limits each approach to a single pick; it is cleared when the animal is hidden.
			if (viewPos.z < 15f && !once) {
                placeValue = Random.Range (0, 4);	
				movingCharacters[placeValue].SetActive(true);
				once = true;
			}

			if (viewPos.z < -6f && viewPos.z > -8f ) {
                if (movingCharacters[placeValue].activeSelf)
                {
                    movingCharacters[placeValue].SetActive(false);
                    once = false;
                }
                
			}
		}

	}
}
