/*
 * Turns touch swipes into player actions and handles turns inside trigger zones. Update classifies
 * a quick, long enough drag by its dominant axis into swipeType; vertical swipes start the jump or
 * roll coroutine at once. Horizontal swipes wait in swipeType until OnTriggerStay finds the player
 * in a turn detector, where the matching swipe calls the turn and is cleared. OnTriggerExit makes
 * the turn blockers solid again.
 */
using UnityEngine;
using UnityEngine.UI;

public class SwipeGesture : MonoBehaviour {

		private Vector2 fingerStartPos = Vector2.zero;
		private float fingerStartTime;
		/// <summary>
		/// A swipe must be longer than 20 pixels and finish within 0.5 seconds.
		/// </summary>
		private float minSwipeDist = 20f;
		public GameObject rightDisableTurn;
		public GameObject leftDisableTurn;
		private float maxSwipeTime = 0.5f;
		private bool isSwipe;
		/// <summary>
		/// Static, so once the first-turn tutorial has shown it stays shown across scene loads in
		/// the same run.
		/// </summary>
		public static bool FirstTurn;


		public Vector2 swipeType;

	public void Awake()
    {
    }



		private void Update () {
				if (Input.touchCount > 0) {
						foreach (Touch touch in Input.touches) {
								switch (touch.phase) {
		                                
								case TouchPhase.Began:
										isSwipe = true;
										fingerStartTime = Time.time;
										fingerStartPos = touch.position;
										break;
								case TouchPhase.Canceled:
										isSwipe = false;
										break;
								case TouchPhase.Ended:
		                                
										float gestureTime = Time.time - fingerStartTime;
										float gestureDist = (touch.position - fingerStartPos).magnitude;
                                                
										// A 0.3 second drag of 100 pixels counts; a 0.6 second
										// drag or one of 15 pixels does not.
										if (isSwipe && gestureTime < maxSwipeTime && gestureDist > minSwipeDist) {
												Vector2 Dir = touch.position - fingerStartPos;
		                                        
												swipeType = Vector2.zero;
		                                        
												// Dir (30, -80) has the larger y, so swipeType
												// becomes (0, -1), a downward swipe that starts a
												// roll.
												if (Mathf.Abs (Dir.x) > Mathf.Abs (Dir.y)) {
														swipeType = Vector2.right * Mathf.Sign (Dir.x);
				                                 
												} else {                                  
														swipeType = Vector2.up * Mathf.Sign (Dir.y);
		                                                
												}
												//Swiped up
		                                        
												if (swipeType.y!= 0) {
														if (swipeType.y > 0) {
																StartCoroutine (playerController.instance.jumpPlayer ());
														
																
														} else {
																StartCoroutine (playerController.instance.RollPlayer ());

														}
												}
		                                                                    
										}
										break;
								}
						}
				}

  
		}

		void OnTriggerStay (Collider PlayerEnter)
		{ 
				if (PlayerEnter.gameObject.name == "turnDetector") {

					// In the first turn zone while PlayTutorial is "false", time slows to 0.1 and
					// tutorial panel 3 stays up until the right swipe arrives.
					if(!FirstTurn  && PlayerPrefs.GetString("PlayTutorial") == "false")
					{
					
						Time.timeScale = 0.1f;
						FirstTurn = true;

							UImanager.instance.tutorials[3].SetActive(true);
					

					}
					
						
		
						
						// Only a left swipe is consumed here: time returns to normal, the left
						// blocker becomes a trigger so it no longer blocks, and swipeType is
						// cleared so one swipe makes one turn.
						if(isSwipe &&  swipeType.x  !=  0 )

							if(swipeType.x <  0 )

						{
							Time.timeScale = 1f;
							UImanager.instance.tutorials[3].SetActive(false);

							leftDisableTurn.GetComponent <BoxCollider>().isTrigger = true;
								
							playerController.instance.ISLeftTurn ();

							playerController.turnOnce = false;

							swipeType = Vector2.zero;

						}
				}

					if (PlayerEnter.gameObject.name == "rightturnDetector") {

					if(!FirstTurn  && PlayerPrefs.GetString("PlayTutorial") == "false")
					{
						Time.timeScale = 0.1f;
						FirstTurn = true;


							UImanager.instance.tutorials[3].SetActive(true);
						


					}
					// Mirror of the left case: only a swipe with positive x turns right.
					if(isSwipe &&   swipeType.x  !=  0 )
			
						if(swipeType.x > 0 )
					
						{
							Time.timeScale= 1f;
							UImanager.instance.tutorials[3].SetActive(false);


								rightDisableTurn.GetComponent <BoxCollider>().isTrigger = true;

								playerController.instance.ISRightTurn ();

							playerController.turnOnce = false;


							swipeType = Vector2.zero;
					
				}
		}
		}

		void OnTriggerExit (Collider playerExit)
		{

				// Leaving the disableTurn zone makes both blockers solid colliders again until the
				// next turn swipe.
				if (playerExit.gameObject.name == "disableTurn") {
						
						rightDisableTurn.GetComponent <BoxCollider>().isTrigger = false;
						leftDisableTurn.GetComponent <BoxCollider>().isTrigger = false;
				}
		}




 
}
