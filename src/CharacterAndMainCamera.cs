using UnityEngine;

/// <summary>
/// The rig that climbs: the character, the camera and the spawners move up with it. Power mode
/// speeds the climb up by its multiplier; death or level completion stops it for good.
/// </summary>
public class CharacterAndMainCamera : MonoBehaviour {

	private Transform myTransform;
	
	public float startingUpMoveSpeed = 3;
	private float powerModeMultiplier = 0;
	private bool stoppedMoving = false;
	
	public virtual void  Start (){
		myTransform = transform;
	}
	
	public virtual void  Update (){
		if(stoppedMoving) return;
		Vector3 temp = myTransform.position;
		temp.y = temp.y + startingUpMoveSpeed * (1 + powerModeMultiplier) * Time.deltaTime;
		myTransform.position = temp;
	}
	
	public virtual void  SetPowerModeMultiplier (float multiplier){
		powerModeMultiplier = multiplier;
	}
	
	public virtual void  CharacterDiedOrLevelComplete_stopMoving (){
		stoppedMoving = true;
	}
	
	
	public virtual void  Main (){}
}
