/*
 * Switches between the same two loops as Music but ignores the music setting; each call starts its
 * loop only if that loop is idle, stopping the other loop first.
 */
using UnityEngine;

public class MusicLoopPlayer : MonoBehaviour {

	public AudioSource mainLoop;
	public AudioSource powerModeLoop;
	
	public virtual void  Play_NormalMusic (){
		if(!mainLoop.isPlaying) {
			Debug.Log("Playing Normal mode");
			powerModeLoop.Stop();
			mainLoop.Stop();
			mainLoop.Play();
		}
	}
	
	public virtual void  Play_PowerModeOnMusic (){
		if(!powerModeLoop.isPlaying) {
			Debug.Log("Playing power mode");
			mainLoop.Stop();
			powerModeLoop.Stop();
			powerModeLoop.Play();
		}
	}
	
	
	public virtual void  Main (){}
}
