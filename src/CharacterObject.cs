using UnityEngine;

/// <summary>
/// The character's body: collects bonus objects, and dies on a danger object unless power mode is
/// on.
/// </summary>
public class CharacterObject : MonoBehaviour {

	public MainGame mainGame;
	
	private bool powerModeOn = false;
	private bool isDead = false;
	
	public virtual void  OnTriggerEnter (Collider collision){
		if(collision.tag=="BonusObject") {
			Destroy(collision.gameObject);
			mainGame.PlayerCollectedABonusObject();
		} else if(collision.tag=="DangerObject" && !powerModeOn && !isDead) {
			// Game over runs once, even when two danger objects are met together.
			isDead = true;
			GameObject.Find("CharacterAndMainCamera").BroadcastMessage("CharacterDiedOrLevelComplete_stopMoving");
			mainGame.GameOver();
			Destroy(gameObject);
		}
	}
	
	public virtual void  TurnPowerModeOn (){
		powerModeOn = true;
	}
	
	public virtual void  TurnPowerModeOff (){
		powerModeOn = false;
	}
	
	
	public virtual void  Main (){}
}
