/*
 * Places pooled balloon objects along a track built from segments turned in 90-degree steps, and
 * every fifth balloon can bring an obstacle with it. createBalloon is called with a segment's end
 * point and the segment object. It reads the segment's heading to decide which axis is random
 * across the lane, and it takes balloons from balloonPool through GetBalloon. Update sets the
 * height offset from playerController.flying each frame, so createBalloon uses the value from the
 * latest frame. Update also hangs one balloon on a car while CarsController's first car is active.
 */
using UnityEngine;

public class BalloonController : MonoBehaviour {
    
    public GameObject[] obstacles;  
    /// <summary>
    /// Assigned in Start, so anything that reads it before Start runs gets null.
    /// </summary>
    public static BalloonController instance;
    public GameObject Initialposition;
    public float BalloonPos;
    public GameObject[] balloonPool;
    public float xfor1stForm = 0.5f;
    public float xfor3rdForm = 1.5f;
    public int count = 0;
    /// <summary>
    /// Set after a balloon is attached to a car, so only one balloon is attached each time cars[0]
    /// becomes active. It is cleared when cars[0] is inactive.
    /// </summary>
    bool once;
    /// <summary>
    /// Subtracted from the end point's height. A value of 0.12 puts a balloon 0.12 below the end
    /// point, and -6.75 lifts it 6.75 above while flying.
    /// </summary>
    float HeightOfBalloonInstantiate;
    
	void Start () {
        instance = this;
	}

    /// <summary>
    /// Reuses the first inactive balloon in pool order, enabling it and placing it. When every
    /// balloon is active, balloonPool[0] is returned unmoved, so callers read its current position.
    /// An empty pool throws IndexOutOfRangeException.
    /// </summary>
    public GameObject GetBalloon(Vector3 position, Quaternion rotation)
    {
        foreach(GameObject balloon in balloonPool)
        {
            if(!balloon.activeSelf)
            {
                balloon.SetActive(true);
                balloon.transform.position = position;
                balloon.transform.rotation = rotation;
                return balloon;
            }
        }
       return balloonPool[0];
    }

    /// <summary>
    /// Picks the lane axis from the segment heading, within ±1 degree of 270, 180, 90 or 0. Any
    /// other heading places nothing, but count still advances. count runs 1 to 5, so a fifth
    /// balloon passed over while flying starts the next five.
    /// </summary>
    public void createBalloon(GameObject endpoint, GameObject SceneName)
    {
        // Worked values: 0 becomes 1, 4 becomes 5, and 5 wraps to 1. Because count is reset to 0
        // after an obstacle, the next call makes it 1 again.
        count = count % 5 + 1;

        if (SceneName.transform.localEulerAngles.y < 271 && SceneName.transform.localEulerAngles.y > 269)
        {
            // For a heading near 270, x is fixed from Initialposition and z is random in [end.z -
            // 0.65735, end.z + 0.8]. For example, an end z of 10 gives a z from 9.34265 to 10.8.
            GameObject balloon = GetBalloon(new Vector3(Initialposition.transform.position.x, endpoint.transform.position.y - HeightOfBalloonInstantiate , Random.Range(endpoint.transform.position.z - 0.65735f, endpoint.transform.position.z + 0.8f)), Quaternion.Euler(0, SceneName.transform.localEulerAngles.y, 0));
            if(count == 5 && !playerController.flying)
            {
                // The obstacle sits 0.051 above the balloon and is turned to face against the
                // segment heading.
                Instantiate(obstacles[0], new Vector3(balloon.transform.position.x, balloon.transform.position.y + 0.051f, balloon.transform.position.z), Quaternion.Euler(0, SceneName.transform.localEulerAngles.y - 180 , 0));
                count = 0;
            }                  
        }

        else if (SceneName.transform.localEulerAngles.y < 181 && SceneName.transform.localEulerAngles.y > 179)
        {

            // A heading near 180 swaps the axes: x is random across the lane and z comes from
            // Initialposition.
            GameObject balloon = GetBalloon(new Vector3(Random.Range(endpoint.transform.position.x  - 0.65735f, endpoint.transform.position.x + 0.8f), endpoint.transform.position.y - HeightOfBalloonInstantiate , Initialposition.transform.position.z), Quaternion.Euler(0, SceneName.transform.localEulerAngles.y, 0));
            if (count == 5 && !playerController.flying)
            {
                // In this branch and the 0-degree branch, the obstacle is also shifted 8 along z
                // from the balloon.
                Instantiate(obstacles[0], new Vector3(balloon.transform.position.x, balloon.transform.position.y+ 0.051f, balloon.transform.position.z + 8), Quaternion.Euler(0, SceneName.transform.localEulerAngles.y - 180, 0));
                count = 0;
            }          
        }

        else if (SceneName.transform.localEulerAngles.y < 91 && SceneName.transform.localEulerAngles.y > 89)
        {
            GameObject balloon = GetBalloon(new Vector3(Initialposition.transform.position.x , endpoint.transform.position.y - HeightOfBalloonInstantiate, Random.Range(endpoint.transform.position.z - 0.65735f, endpoint.transform.position.z + 0.8f)), Quaternion.Euler(0, SceneName.transform.localEulerAngles.y, 0) );
            if (count == 5 && !playerController.flying)
            {
                // Adding 180 to 90 gives 270, the same opposite heading that the other branches
                // reach by subtracting.
                Instantiate(obstacles[0], new Vector3(balloon.transform.position.x, balloon.transform.position.y + 0.051f, balloon.transform.position.z), Quaternion.Euler(0, SceneName.transform.localEulerAngles.y + 180, 0));
                count = 0;
            }            
        }

        else if ( SceneName.transform.localEulerAngles.y < 1 || SceneName.transform.localEulerAngles.y > 359)
        {
            // The 0-degree window wraps past 360, so it is tested with || rather than &&. The
            // lower x bound here is 0.60735.
            GameObject balloon = GetBalloon(new Vector3(Random.Range(endpoint.transform.position.x - 0.60735f, endpoint.transform.position.x + 0.8f), endpoint.transform.position.y - HeightOfBalloonInstantiate, Initialposition.transform.position.z), Quaternion.Euler(0, SceneName.transform.localEulerAngles.y, 0));
            if (count == 5 && !playerController.flying )
            {
                Instantiate(obstacles[0], new Vector3(balloon.transform.position.x , balloon.transform.position.y + 0.051f, balloon.transform.position.z + 8), Quaternion.Euler(0, SceneName.transform.localEulerAngles.y - 180, 0));
                count = 0;
            }
        }

    }

    /// <summary>
    /// The height is set before the CarsController check, so it still updates when no
    /// CarsController instance exists.
    /// </summary>
    public void Update()
    {
        if(playerController.flying)
        {
            HeightOfBalloonInstantiate = -6.75f;
        }
        else
        {
            HeightOfBalloonInstantiate = 0.12f;
        }
        if (CarsController.instance == null)
            return;

        // Runs once each time cars[0] becomes active. The branch is chosen from carParent's
        // heading, which createCar2 sets to the current segment heading.
        if (CarsController.instance.cars[0].activeSelf == true && once == false)
        {
            if (CarsController.instance.carParent.transform.localEulerAngles.y < 271 && CarsController.instance.carParent.transform.localEulerAngles.y > 269)
            {
                // Headings 270 and 90 attach the balloon to cars[6], 0.8 up and 4 along x (plus at
                // 270, minus at 90). Parenting makes the balloon move with that car.
                GameObject balloon = GetBalloon(new Vector3(CarsController.instance.cars[6].transform.position.x + 4, CarsController.instance.cars[6].transform.position.y + 0.8f, CarsController.instance.cars[6].transform.position.z), Quaternion.Euler(0, CarsController.instance.carParent.transform.localEulerAngles.y, 0));
                balloon.transform.parent = CarsController.instance.cars[6].transform;
                once = true;
            }

            else if (CarsController.instance.carParent.transform.localEulerAngles.y < 181 && CarsController.instance.carParent.transform.localEulerAngles.y > 179)
            {

                // Headings 180 and 0 attach the balloon to cars[0] instead, 0.1 along x, 0.6 up,
                // and 4.75 along z (plus at 180, minus at 0).
                GameObject balloon = GetBalloon(new Vector3(CarsController.instance.cars[0].transform.position.x + 0.1f, CarsController.instance.cars[0].transform.position.y + 0.6f, CarsController.instance.cars[0].transform.position.z + 4.75f), Quaternion.Euler(0, CarsController.instance.carParent.transform.localEulerAngles.y, 0));
                balloon.transform.parent = CarsController.instance.cars[0].transform;
                once = true;
            }

            else if (CarsController.instance.carParent.transform.localEulerAngles.y < 91 && CarsController.instance.carParent.transform.localEulerAngles.y > 89)
            {
                GameObject balloon = GetBalloon(new Vector3(CarsController.instance.cars[6].transform.position.x - 4, CarsController.instance.cars[6].transform.position.y + 0.8f, CarsController.instance.cars[6].transform.position.z), Quaternion.Euler(0, CarsController.instance.carParent.transform.localEulerAngles.y, 0));
                balloon.transform.parent = CarsController.instance.cars[6].transform;
                once = true;
            }

            else if (CarsController.instance.carParent.transform.localEulerAngles.y < 1 || CarsController.instance.carParent.transform.localEulerAngles.y > 359)
            {
                GameObject balloon = GetBalloon(new Vector3(CarsController.instance.cars[0].transform.position.x + 0.1f, CarsController.instance.cars[0].transform.position.y + 0.6f, CarsController.instance.cars[0].transform.position.z - 4.75f), Quaternion.Euler(0, CarsController.instance.carParent.transform.localEulerAngles.y, 0));
                balloon.transform.parent = CarsController.instance.cars[0].transform;
                once = true;
            }
        }
        else if (CarsController.instance.cars[0].activeSelf == false)
        {
            // Clearing the flag lets the next activation of cars[0] get a balloon again.
            once = false;
        }


    }
}
