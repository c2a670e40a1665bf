/*
 * Recycles three track segments in a leapfrog: reaching an end point named after one segment moves
 * another segment to that point, then asks BalloonController and CarsController to fill it over
 * time. CreateNewTrack2 is a coroutine, so its waits only take effect when it runs through
 * StartCoroutine. The end point's name selects the branch, and any other name does nothing. On
 * turns, scene1 is rotated by 90 degrees and placed relative to the end point according to its new
 * heading.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnvirnomentController : MonoBehaviour {
    public GameObject ParentEnvirnoment;
    public GameObject scene1;
    public GameObject scene2;
    public GameObject scene3;
    public static EnvirnomentController instance;
    int currentScene = 1;
    int carPositionfromLeft = 1;
    int carPositionfromRight = 3;
    bool turndirection;

	// Use this for initialization
	void Start () {
        instance = this;
    }
        public IEnumerator CreateNewTrack2(GameObject EndPoint)
    {
        if (EndPoint.name == "scene1front")
        {
            // When the scene1 and scene2 headings differ, as after a turn, scene2 and scene3 are
            // aligned to scene1 before scene3 is moved ahead.
            float scene1Angle = scene1.transform.localEulerAngles.y, scene2Angle = scene2.transform.localEulerAngles.y;
            if (scene1Angle != scene2Angle)
            { scene2.transform.localEulerAngles = scene3.transform.localEulerAngles = scene1.transform.localEulerAngles; }
            scene3.transform.position =  EndPoint.transform.position;

            // One balloon is placed at once, then three cars 0.8 seconds apart. The other straight
            // branches place a balloon and a car together three times, 1.05 seconds apart.
            BalloonController.instance.createBalloon(EndPoint, scene1);
            for(int counter = 0; counter <= 2; counter++)
            {
                CarsController.instance.createCar2(EndPoint, scene1);                
                yield return new WaitForSeconds(0.8f);
            }        
        }

        else if (EndPoint.name == "scene3front")
        {         
            // The scene3 end moves scene2, the scene2 end moves scene1, and the scene1 end moves
            // scene3, so the three segments cycle.
            scene2.transform.position = EndPoint.transform.position;
            for (int counter = 0; counter <= 2; counter++)
            {
                BalloonController.instance.createBalloon(EndPoint, scene3);      
                CarsController.instance.createCar2(EndPoint, scene3);
                yield return new WaitForSeconds(1.05f);
            }           
        }

        else if (EndPoint.name == "scene2front" )
        {         
            scene1.transform.position = EndPoint.transform.position;
            for (int counter = 0; counter <= 2; counter++)
            {
                BalloonController.instance.createBalloon(EndPoint, scene2);
                CarsController.instance.createCar2(EndPoint, scene2);
                yield return new WaitForSeconds(1.05f);
            }
        }

        else if (EndPoint.name == "scene2left")
        {
            int CarPositionOnTrack = Random.Range(0, 3);

            // Unity reports localEulerAngles.y in the range 0 to 360, so subtracting 90 from 0
            // reads back as 270, which selects the first branch below.
            scene1.transform.localEulerAngles = new Vector3(0, scene1.transform.localEulerAngles.y - 90, 0);

            if (scene1.transform.localEulerAngles.y < 271 && scene1.transform.localEulerAngles.y > 269)
            {
                scene1.transform.position = new Vector3(EndPoint.transform.position.x + 0.444f, EndPoint.transform.position.y - 0.0361f, EndPoint.transform.position.z - 0.323f);
            }

            else if (scene1.transform.localEulerAngles.y < 181 && scene1.transform.localEulerAngles.y > 179)
            {

                scene1.transform.position = new Vector3(EndPoint.transform.position.x + 0.34f, EndPoint.transform.position.y - 0.0252f, EndPoint.transform.position.z);
            }

            else if (scene1.transform.localEulerAngles.y < 91 && scene1.transform.localEulerAngles.y > 89)
            {
                scene1.transform.position = new Vector3(EndPoint.transform.position.x, EndPoint.transform.position.y - 0.0221f, EndPoint.transform.position.z + 0.3215f);
            }

            else if (scene1.transform.localEulerAngles.y < 1 || scene1.transform.localEulerAngles.y > 359)
            {
                scene1.transform.position = new Vector3(EndPoint.transform.position.x - 0.341f, EndPoint.transform.position.y - 0.0157f, EndPoint.transform.position.z - 0.0781f);
            }

            // After a turn, only one balloon and one car are placed, both using scene1's new
            // heading.
            BalloonController.instance.createBalloon(EndPoint, scene1);
            CarsController.instance.createCar2(EndPoint, scene1);
        }

        else if (EndPoint.name == "scene3right")
        {
            int CarPositionOnTrack = Random.Range(0, 3);           

            // The right turn adds 90 and places scene1 exactly at the end point, without the
            // per-heading offsets the left turn uses.
            scene1.transform.localEulerAngles = new Vector3(0, scene1.transform.localEulerAngles.y + 90, 0);          
            scene1.transform.position = EndPoint.transform.position;
            BalloonController.instance.createBalloon(EndPoint, scene1);
            CarsController.instance.createCar2(EndPoint, scene1);    

        }
    }

}
