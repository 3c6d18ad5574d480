/*
 * Handles the sword striking danger objects. Each trigger contact counts the kill for this scene
 * and in a saved lifetime total, plays the swing and sounds, adds score through MainGame and
 * destroys the enemy. Outside power mode each hit plays the swing once and shows the trail for
 * 0.25 s, while PowerMode's TurnPowerModeOn and TurnPowerModeOff switch to a looping swing with
 * the trail kept on. MainGame.LevelComplete reads isEnemyKilled.
 */
using UnityEngine;

public class Sword : MonoBehaviour {

	public Animation swordImageAnimation; 
	public GameObject swordTrail;
	
	public Sounds sounds;
	public MainGame mainGame;
	
	private bool powerModeOn = false;
	
	public bool isEnemyKilled = false;
	
	public int enemyKilledCount=0;

	private GPGSReportingScript gpgsScript;
	
	public virtual void  Start (){
		swordImageAnimation.wrapMode = WrapMode.Once;
		
		gpgsScript = GameObject.Find("Google Play Game Services").GetComponent("GPGSReportingScript") as GPGSReportingScript;
	}
	
	public virtual void  OnTriggerEnter (Collider collision){
		if(collision.tag=="DangerObject"){
			
			isEnemyKilled = true;
			enemyKilledCount = enemyKilledCount + 1;
			// The test is for equality, so the achievement is reported only at the 37th kill in
			// this scene.
			if(enemyKilledCount==37) {
				gpgsScript.reportAchivement("ACHIEVEMENT_ID_LOW_LEVEL_TERROR");// Low Level Terror
			}
			
			// SAVING onto PLAYERPREFFS   
			int tempCount = PlayerPrefs.GetInt("EnemyKillCount");
			// Saved across sessions; the 900th kill in total reports the achievement.
			tempCount = tempCount+1;
			PlayerPrefs.SetInt("EnemyKillCount" ,tempCount);
			
			// Made Peace with It 
			if(tempCount==900) {
				gpgsScript.reportAchivement("ACHIEVEMENT_ID_MADE_PEACE_WITH_IT");
			}
			
			// if you are in power mode than sword trail is already on so just do the swing
			if(!powerModeOn) {
			
				
				PlaySwordAnim_Once();
			}
			
			// sounds
			sounds.Play_SwordSwipeSound();
			
			mainGame.PlayerKilledADangerObject();
			sounds.Play_DangerObjectDieSound();
			Destroy(collision.gameObject);
			
		}
	}
	
	public virtual void  PlaySwordAnim_Once (){
		swordImageAnimation.wrapMode = WrapMode.Once;
		// Cancelling the pending turn-off first means each hit keeps the trail visible for 0.25 s
		// from the latest hit.
		CancelInvoke("TurnOffSwordTrailAndResetAnimation");
		swordImageAnimation.Stop();
		swordImageAnimation.Play();
		
		swordTrail.SetActiveRecursively(true);
		
		Invoke("TurnOffSwordTrailAndResetAnimation", 0.25f);
	}
	
	public virtual void  TurnOffSwordTrailAndResetAnimation (){
		swordImageAnimation.Stop();
		swordTrail.SetActiveRecursively(false);
	}
	
	public virtual void  TurnPowerModeOn (){
		// Stops a turn-off still pending from an earlier hit, which would otherwise hide the trail
		// during power mode.
		CancelInvoke("TurnOffSwordTrailAndResetAnimation");
		swordImageAnimation.Stop();
		swordImageAnimation.wrapMode = WrapMode.Loop;
		swordImageAnimation.Play();
		swordTrail.SetActive(true);
		powerModeOn = true;
	}
	
	public virtual void  TurnPowerModeOff (){
		swordImageAnimation.Stop();
		swordImageAnimation.wrapMode = WrapMode.Once;
		swordTrail.SetActive(false);
		
		// Leaving power mode ends with one last swing, which turns the trail off 0.25 s later.
		PlaySwordAnim_Once();
		
		powerModeOn = false;
	}
	
	public virtual void  Main (){}
}
