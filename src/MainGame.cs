/*
 * Runs one pass through the game scene. It tracks score and remaining distance, turns taps on 3D
 * buttons into actions, and keeps level number, carried score and best score in PlayerPrefs so
 * they survive scene reloads. Start seeds the score from the previous level and starts a repeating
 * distance check. When the remaining distance reaches zero, UpdateDistanceRan calls LevelComplete,
 * which advances the level and carries the score forward; GameOver instead resets to level 1 with
 * no carried score. Other components add score through PlayerCollectedABonusObject and
 * PlayerKilledADangerObject, and the second of these also feeds PowerMode.
 */
using UnityEngine;

public class MainGame : MonoBehaviour {
	
	/// <summary>
	/// Found by object name in Start, so the scene needs that object; every score and achievement
	/// report in this class goes through it.
	/// </summary>
	private GPGSReportingScript gpgsScript;
	
	private Ray ray;
	private RaycastHit rayCastHit;
	
	/// <summary>
	/// Begins at the carried-over value read in Start, and both LevelComplete and GameOver write it
	/// back to PlayerPrefs.
	/// </summary>
	private int scoreInGame = 0;
	public TextMesh scoreInGame3DText;
	
	public TextMesh bestScore3DText;
	
	public GameObject PostGamePopUp;
	
	public GameObject exitGameButton;
	
	public int scoreGivenForBonusObject = 50;
	public int scoreGivenForDangerObjectKill = 100;
	
	public Sounds soundsObject;
	
	public TextMesh DistanceInGame3DText;
	public Transform CharacterAndMainCameraTransform;
	/// <summary>
	/// World y position the character-and-camera transform must reach; UpdateDistanceRan shows the
	/// gap still to cover.
	/// </summary>
	public int distanceNeededToCompleteLevel = 100;
	
	public PowerMode powerMode;
	
	public Sword swordObject;
	
	public GameObject LevelCompletePopUp;
	public TextMesh levelNumber3DText;
	
	public virtual void  Start (){
		// Stays hidden until GameOver shows it again.
		PostGamePopUp.SetActiveRecursively(false);
		
		// Checks ten times a second rather than every frame; UpdateDistanceRan cancels it on
		// completion so LevelComplete runs once.
		InvokeRepeating("UpdateDistanceRan",0.1f,0.1f);
		// GetInt returns 0 for a missing key, so a first run or a bad value is normalized to level
		// 1 before it is shown and before LevelComplete compares it.
		if(PlayerPrefs.GetInt("acc_levelNumber")<=0) PlayerPrefs.SetInt("acc_levelNumber", 1);
		levelNumber3DText.text = PlayerPrefs.GetInt("acc_levelNumber").ToString();
		
		// Adds the score LevelComplete stored; GameOver sets this key to 0, so a fresh run starts
		// from zero.
		scoreInGame=scoreInGame+PlayerPrefs.GetInt("scoreFromPreviousLevel");
		scoreInGame3DText.text = scoreInGame.ToString();
		
		gpgsScript = GameObject.Find("Google Play Game Services").GetComponent("GPGSReportingScript") as GPGSReportingScript;
		
		// Meditative or Quite Riot
		if(PlayerPrefs.GetString("music") == "off" && PlayerPrefs.GetString("fx") == "off") {
			//Quite Riot
			PlayerPrefs.SetInt("Achievement_Quite_Riot_Status", 1);
		} else {
			// LevelComplete reports the achievement only while this flag is still 1;
			// Music.MusicHit and Sounds.FxHit set it back to 0 if a setting is switched on during
			// the level.
			PlayerPrefs.SetInt("Achievement_Quite_Riot_Status", 0);
		}
	}
	
	public virtual void  Update (){
		//make sure we only catch left mouse clicks/taps
		if (Input.GetMouseButtonDown(0))
		{
			// Buttons are 3D colliders, so the tap becomes a physics ray from the main camera, and
			// the name of the collider it hits chooses the action.
			ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			if (Physics.Raycast (ray,out rayCastHit)){
				
				if(rayCastHit.collider.name=="playAgainButton") {
					Debug.Log("Level is "+PlayerPrefs.GetInt("acc_levelNumber_prev"));
					// GameOver writes acc_levelNumber_prev, so this counts retries after losing on
					// level 1.
					if(PlayerPrefs.GetInt("acc_levelNumber_prev")==1) {
						// Example: lose on level 1 and retry (count 1), lose again and retry
						// (count 2), and the achievement is reported with the count reset to 0.
						// LevelComplete also resets it when level 1 is beaten.
						int i = PlayerPrefs.GetInt("Playagain_Level1_Count",0);
						i++;
						PlayerPrefs.SetInt("Playagain_Level1_Count",i);
						Debug.Log(i);
						if(i==2) {
							Debug.Log("Never Give Up ------------------");
							PlayerPrefs.SetInt("Playagain_Level1_Count",0);
							gpgsScript.reportAchivement("ACHIEVEMENT_ID_NEVER_GIVE_UP");
						}
					}
					// Start Again
					Application.LoadLevel("acc_mainGameScene");
				} else if(rayCastHit.collider.name=="moreGamesButton") {
					OpenMoreGames();
					
				} else if(rayCastHit.collider.name=="leaderboardsButton") {
					Showleaderboards();
					
				} else if(rayCastHit.collider.name=="rateGameButton") {
					ShowRateGameLink();
				} else if(rayCastHit.collider.name=="exitGameButton") {
					DoExitGame();
				} else if(rayCastHit.collider.name=="nextLevelButton") {
					// Go to next level
					Application.LoadLevel("acc_mainGameScene");				
				}
				
			}
		}
		
		// Runs every frame whether or not there was a tap; on Android, Unity reports the back
		// button as Escape.
		if(Input.GetKeyDown(KeyCode.Escape)) {
			// go to main menu
			Application.LoadLevel("acc_mainMenuScene");
		} else if(Input.GetKeyDown(KeyCode.Space)) {
			// Pause Game
			Debug.Break();
		}
		
	}
	
	
	public virtual void  PlayerCollectedABonusObject (){
		
		scoreInGame = scoreInGame + scoreGivenForBonusObject;
		
		// play sound
		soundsObject.Play_bonusCollectSound();
		
		//render the 3D text 
		scoreInGame3DText.text = scoreInGame.ToString();
	}
	
	public virtual void  PlayerKilledADangerObject (){
		
		scoreInGame = scoreInGame + scoreGivenForDangerObjectKill;
		
		//render the 3D text 
		scoreInGame3DText.text = scoreInGame.ToString();
		
		// Lets the power meter fill; PowerMode ignores kills while already in power mode.
		powerMode.PlayerKilledADangerObject();
	}
	
	public virtual void  GameOver (){
		
		// The score is reported before any PlayerPrefs values are reset.
		gpgsScript.reportScore(scoreInGame);
		
		//check for bestScore and change it if need to
		if(scoreInGame > PlayerPrefs.GetInt("bestScore")) {
			//this is the best game yet!
			PlayerPrefs.SetInt("bestScore", scoreInGame);
		}
		bestScore3DText.text = "Best Score\n" + PlayerPrefs.GetInt("bestScore").ToString();
		
		// The ad object is optional here and skipped when absent, as in DoExitGame.
		if(GameObject.Find("ChartboostPersistentObject") != null) {
			GameObject.Find("ChartboostPersistentObject").BroadcastMessage("ShowChartboostAd");
		}
		// Saved so the play-again handler in Update can tell whether the lost run was on level 1.
		PlayerPrefs.SetInt("acc_levelNumber_prev",PlayerPrefs.GetInt("acc_levelNumber"));
		// A game over always sends the next run back to level 1 with no carried score.
		PlayerPrefs.SetInt("acc_levelNumber", 1);
		PlayerPrefs.SetInt("scoreFromPreviousLevel", 0);
		PostGamePopUp.SetActiveRecursively(true);
	}
	
	public virtual void  LevelComplete (){
		
		// Sword sets this flag on any kill in this scene, so the no-kills achievement is reported
		// only for a level finished without a single kill.
		if(swordObject.isEnemyKilled) {
			// Bad on you, you killed some enemies on the way
			swordObject.isEnemyKilled = false;
		} else {
			
			// Finish Game Killing no enemies
			gpgsScript.reportAchivement("ACHIEVEMENT_ID_NO_ENEMIES_KILLED");
		}
		
		
		// Removes the character and stops the camera rig, so no further hits or distance changes
		// happen after completion.
		Destroy(GameObject.Find("CharacterObject"));
		GameObject.Find("CharacterAndMainCamera").BroadcastMessage("CharacterDiedOrLevelComplete_stopMoving");
		int i = PlayerPrefs.GetInt("acc_levelNumber");
		// Only levels 1, 3, 5, 6 and 7 carry an achievement here; beating level 1 also clears the
		// retry counter used in Update.
		if(i==1) {
			gpgsScript.reportAchivement("ACHIEVEMENT_ID_FIRST_LIGHT"); // First Light
			PlayerPrefs.SetInt("Playagain_Level1_Count",0);
			Debug.Log("Making it Zero "+PlayerPrefs.GetInt("Playagain_Level1_Count"));
		} else if(i==3) {
			// Inside You 
			gpgsScript.reportAchivement("ACHIEVEMENT_ID_INSIDE_YOU");
		} else if(i==5) {
			// Mushroom Time
			gpgsScript.reportAchivement("ACHIEVEMENT_ID_MUSHROOM_TIME");
		} else if(i==6) {
			// MAGIC MAGIC MAGIC
			gpgsScript.reportAchivement("ACHIEVEMENT_ID_MAGIC_MAGIC_MAGIC");
		} else if(i==7) {
			// BUILDING BY THE RIVER
			gpgsScript.reportAchivement("ACHIEVEMENT_ID_BUILDING_BY_THE_RIVER");
		}
		
		// Focus Master
		if(scoreInGame>=3800) gpgsScript.reportAchivement("ACHIEVEMENT_ID_FOCUS_MASTER");
		
		// Quite Riot
		if(PlayerPrefs.GetInt("Achievement_Quite_Riot_Status")==1) gpgsScript.reportAchivement("ACHIEVEMENT_ID_QUITE_RIOT"); // Quite Riot
		// Deleted so the next Start works it out again from the current sound settings.
		PlayerPrefs.DeleteKey("Achievement_Quite_Riot_Status");
		
		// Example: finishing level 2 with 1200 points stores level 3 and 1200, which Start reads
		// on the next load.
		PlayerPrefs.SetInt("acc_levelNumber", PlayerPrefs.GetInt("acc_levelNumber")+1);
		PlayerPrefs.SetInt("scoreFromPreviousLevel", scoreInGame);
		LevelCompletePopUp.SetActiveRecursively(true);
	}
	
	public virtual void  OpenMoreGames (){
		// The appstore value selects which URL key is opened; any value not listed opens nothing.
		if(PlayerPrefs.GetString("appstore")=="google") {
			Application.OpenURL(PlayerPrefs.GetString("moreGamesPage_googlePlay"));
		} else if(PlayerPrefs.GetString("appstore")=="amazon") {
			Application.OpenURL(PlayerPrefs.GetString("moreGamesPage_amazon"));
		} else if(PlayerPrefs.GetString("appstore")=="ios") {
			Application.OpenURL(PlayerPrefs.GetString("moreGamesPage_ios"));
		} else if(PlayerPrefs.GetString("appstore")=="slideme") {
			Application.OpenURL(PlayerPrefs.GetString("moreGamesPage_slideme"));
		} else if(PlayerPrefs.GetString("appstore")=="opera") {
			Application.OpenURL(PlayerPrefs.GetString("moreGamesPage_opera"));
		} else if(PlayerPrefs.GetString("appstore")=="samsung") {
			Application.OpenURL(PlayerPrefs.GetString("moreGamesPage_samsung"));
		} else if(PlayerPrefs.GetString("appstore")=="mobango") {
			Application.OpenURL(PlayerPrefs.GetString("moreGamesPage_mobango"));
		}
	}
	
	public virtual void  Showleaderboards (){
		Social.ShowLeaderboardUI();
	}
	
	public virtual void  ShowRateGameLink (){
		// Same store selection as OpenMoreGames, but it opens the rating URL for that store.
		if(PlayerPrefs.GetString("appstore")=="google") {
			Application.OpenURL(PlayerPrefs.GetString("rateGameLink_googlePlay"));
		} else if(PlayerPrefs.GetString("appstore")=="amazon") {
			Application.OpenURL(PlayerPrefs.GetString("rateGameLink_amazon"));
		} else if(PlayerPrefs.GetString("appstore")=="ios") {
			Application.OpenURL(PlayerPrefs.GetString("rateGameLink_ios"));
		} else if(PlayerPrefs.GetString("appstore")=="slideme") {
			Application.OpenURL(PlayerPrefs.GetString("rateGameLink_slideme"));
		} else if(PlayerPrefs.GetString("appstore")=="opera") {
			Application.OpenURL(PlayerPrefs.GetString("rateGameLink_opera"));
		} else if(PlayerPrefs.GetString("appstore")=="samsung") {
			Application.OpenURL(PlayerPrefs.GetString("rateGameLink_samsung"));
		} else if(PlayerPrefs.GetString("appstore")=="mobango") {
			Application.OpenURL(PlayerPrefs.GetString("rateGameLink_mobango"));
		}
	}
	
	public virtual void  DoExitGame (){
		//do a chartboost ad
		Debug.Log("exit game tapped");   
		// The ad object is optional and is skipped when it is absent.
		if(GameObject.Find("ChartboostPersistentObject") != null) {
			GameObject.Find("ChartboostPersistentObject").BroadcastMessage("ShowChartboostAd_invoked");
		}
		// Quits two seconds later through ExitGameNow instead of at once, which leaves time for
		// the broadcast above before the application closes.
		Invoke("ExitGameNow", 2);
	}
	
	public virtual void  ExitGameNow (){
		Application.Quit();
	}
	
	public virtual void  UpdateDistanceRan (){
		
		// The cast truncates toward zero. Example: target 100 and y 37.8 leave 62.2, shown as 62.
		int difference = (int)(distanceNeededToCompleteLevel - CharacterAndMainCameraTransform.position.y);
		
		DistanceInGame3DText.text = difference.ToString();
		
		// The repeating call is cancelled before LevelComplete runs, so completion fires only
		// once.
		if(difference<=0) {
			CancelInvoke("UpdateDistanceRan");
			LevelComplete();
		}
		
	}
	
	
	public virtual void  Main (){}
}
