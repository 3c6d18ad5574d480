/*
 * Plays one-shot effects from assigned audio sources without checking the fx setting. Calling Stop
 * before Play restarts a clip that is still sounding.
 */
using UnityEngine;

public class SoundEffectPlayer : MonoBehaviour {

	public AudioSource bonusCollectSound;
	public AudioSource swordSwipeSound;
	public AudioSource DangerObjectDieSound1;
	public AudioSource DangerObjectDieSound2;
	public AudioSource DangerObjectDieSound3;
	public AudioSource PowerModeOnSound;
	
	public virtual void  Play_bonusCollectSound (){
		bonusCollectSound.Stop();
		bonusCollectSound.Play();
	}
	
	public virtual void  Play_SwordSwipeSound (){
		swordSwipeSound.Stop();
		swordSwipeSound.Play();
	}
	
	public virtual void  Play_DangerObjectDieSound (){
		// The int overload of Range leaves out the upper bound, so randomInt is 0, 1 or 2 with
		// equal odds and exactly one clip plays.
		int randomInt = UnityEngine.Random.Range(0, 3);
		if(randomInt==0) {
			DangerObjectDieSound1.Play();
		} else if(randomInt==1) {
			DangerObjectDieSound2.Play();
		} else if(randomInt==2) {
			DangerObjectDieSound3.Play();
		}
	}
	
	public virtual void  Play_PowerModeOnSound (){
		Debug.Log("Playing power mode");
		PowerModeOnSound.Stop();
		PowerModeOnSound.Play();
	}
	
	public virtual void  Main (){}
}
