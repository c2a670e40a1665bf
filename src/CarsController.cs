/*
 * Activates cars picked at random and places them ahead on the current segment when
 * EnvirnomentController reaches a segment end. It also keeps carParent turned to that segment's
 * heading, which BalloonController reads when it hangs balloons on cars.
 */
using UnityEngine;

public class CarsController : MonoBehaviour {
    public static bool[] CollidedwithBarrier = new bool[12];
    public GameObject CarInitialposition;
    public GameObject[] cars;
    public GameObject carParent;
    public static CarsController instance;
    int modelNo;
    bool[] vehicleRunning = new bool[12];


	// Use this for initialization
	void Start () {
        instance = this;
    }

    /// <summary>
    /// Random.Range with ints excludes 11, so only indices 0 to 10 are drawn and cars[11] is never
    /// picked here. If the pick is already active, the method draws again by recursion. Because
    /// modelNo is a field, after that call returns this call continues with the newest pick and
    /// places that car a second time.
    /// </summary>
    public void createCar2(GameObject EndPoint, GameObject SceneName)
    {
        modelNo = Random.Range(0, 11);

        if (cars[modelNo].activeSelf == true)
        {
            createCar2(EndPoint, SceneName);
        }
        cars[modelNo].SetActive(true);
        carParent.transform.localEulerAngles = new Vector3(0, SceneName.transform.localEulerAngles.y, 0);
        if (SceneName.transform.localEulerAngles.y < 271 && SceneName.transform.localEulerAngles.y > 269)
        {
            // Cars start 25 units from CarInitialposition along the heading axis: minus x at 270,
            // minus z at 180, plus x at 90 and plus z at 0. Across the lane they get a random
            // offset, as balloons do.
            cars[modelNo].transform.position = new Vector3(CarInitialposition.transform.position.x - 25, EndPoint.transform.position.y, Random.Range(EndPoint.transform.position.z - 0.6735f, EndPoint.transform.position.z + 0.8f));
        }

        else if (SceneName.transform.localEulerAngles.y < 181 && SceneName.transform.localEulerAngles.y > 179)
        {

            cars[modelNo].transform.position = new Vector3(Random.Range(EndPoint.transform.position.x - 0.6735f, EndPoint.transform.position.x + 0.8f), EndPoint.transform.position.y - 0.0157f, CarInitialposition.transform.position.z - 25);           
        }

        else if (SceneName.transform.localEulerAngles.y < 91 && SceneName.transform.localEulerAngles.y > 89)
        {
            cars[modelNo].transform.position = new Vector3(CarInitialposition.transform.position.x + 25, EndPoint.transform.position.y, Random.Range(EndPoint.transform.position.z - 0.6735f, EndPoint.transform.position.z + 0.8f));         
        }

        else if (SceneName.transform.localEulerAngles.y < 1 || SceneName.transform.localEulerAngles.y > 359)
        {
            cars[modelNo].transform.position = new Vector3(Random.Range(EndPoint.transform.position.x - 0.6735f, EndPoint.transform.position.x + 0.8f), EndPoint.transform.position.y - 0.0157f, CarInitialposition.transform.position.z + 25);
        }
    }
}
