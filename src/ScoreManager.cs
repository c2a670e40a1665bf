/*
 * Keeps the run's score: a repeating timer adds one metre per tick to the distance labels and
 * updates the stored best, and each balloon pickup adds to this run's count and to a lifetime
 * total kept in PlayerPrefs. Both paths notify Missions.instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour {

	public static ScoreManager instance;

	public Text balloonCountText;
	public Text TotalballoonsText;

	public Text DistancePlayerRan;
	public Text CurrentDistancePlayerRan;
	public Text HighestDistancePlayerRan;

	 public int CurrentDistanceRun=0;
	private int highestDistanceRan;

	private int CurrentGameBalloonCount=0;

	// Use this for initialization
	void Start () {
		instance = this;
		// Distance is invoked by its name, first after 2 s and then every 0.25 s, so the counter
		// rises 4 m per second; playerController stops and restarts it with the same string.
		InvokeRepeating("Distance", 2f, 0.25f);
	}

	public void BalloonCollected(int count)
	{
		CurrentGameBalloonCount +=count;

		balloonCountText.text = CurrentGameBalloonCount.ToString();

		// The lifetime total is read and saved back, so with 40 stored and count 2 it becomes 42.
		TotalBalloons (count + PlayerPrefs.GetInt ("TotalBalloons"));

		//-------Call back Mission system-------/
		Missions.instance.BalloonMissionCompleted();
	}

	public void TotalBalloons(int count)
	{
		PlayerPrefs.SetInt("TotalBalloons",count);
		TotalballoonsText.text =count.ToString();

	}

	public void Distance(){

		CurrentDistanceRun = CurrentDistanceRun+1;

		DistancePlayerRan.text =CurrentDistanceRun.ToString()+" m";
		CurrentDistancePlayerRan.text =CurrentDistanceRun.ToString()+" m"; 

		//-------Call back Mission system-------/
	    Missions.instance.DistanceMissionCompleted();
		highestDistanceRan = PlayerPrefs.GetInt("highestDistance");

		// The best is reloaded each tick and written only when this run passes it; either way the
		// label shows the best.
		if(highestDistanceRan<CurrentDistanceRun){

			highestDistanceRan = CurrentDistanceRun;
			PlayerPrefs.SetInt("highestDistance",highestDistanceRan);
			HighestDistancePlayerRan.text =highestDistanceRan.ToString()+" m";

		}
		else{
			
			HighestDistancePlayerRan.text =highestDistanceRan.ToString()+" m";
		}
		}
}
