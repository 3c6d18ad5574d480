/*
 * Switches between two looping background tracks and lets a scene button turn music on or off,
 * storing the choice in the "music" PlayerPrefs string. PowerMode calls Play_NormalMusic and
 * Play_PowerModeOnMusic when power mode ends and starts, and either one plays only while music is
 * "on". MusicHit flips the setting, swaps the button texture loaded in Start, and clears the
 * achievement flag that MainGame.Start sets when both sound settings are off.
 */
using UnityEngine;

public class Music : MonoBehaviour {

	public AudioSource mainLoop;
	public AudioSource powerModeLoop;
	
	public Texture fx_on;
	public Texture fx_off;
	public Texture music_on;
	public Texture music_off;
	
	public GameObject go;
	
	public virtual void  Start (){
		fx_on = Resources.Load("Textures/Buttons/fx") as Texture;
		fx_off = Resources.Load("Textures/Buttons/fxOff") as Texture;
		music_on = Resources.Load("Textures/Buttons/music") as Texture;
		music_off = Resources.Load("Textures/Buttons/musicOff") as Texture;
		// Both toggles start on unless the player has already chosen.
		PlayerPrefs.SetString("fx", PlayerPrefs.GetString("fx", "on"));
		PlayerPrefs.SetString("music", PlayerPrefs.GetString("music", "on"));
	}
	
	public virtual void  Play_NormalMusic (){
		// Repeated calls do no harm: the loop restarts only if it is not already playing, and the
		// other loop is stopped first so only one track plays.
		if(PlayerPrefs.GetString("music", "on")=="on" && !mainLoop.isPlaying) {
			Debug.Log("Playing Normal mode");
			powerModeLoop.Stop();
			mainLoop.Stop();
			mainLoop.Play();
		}
	}
	
	public virtual void  Play_PowerModeOnMusic (){
		if(PlayerPrefs.GetString("music", "on")=="on" && !powerModeLoop.isPlaying) {
			Debug.Log("Playing power mode");
			mainLoop.Stop();
			powerModeLoop.Stop();
			powerModeLoop.Play();
		}
	}
	
	public virtual void  Stop_Music (){
		if(!mainLoop.isPlaying) {
			powerModeLoop.Stop();
			mainLoop.Stop();
		} else if(!powerModeLoop.isPlaying) {
			mainLoop.Stop();
			powerModeLoop.Stop();
		}
	}
	
	public virtual void  Play_Music (){
		if(!mainLoop.isPlaying) {
			mainLoop.Play();
		} else if(!powerModeLoop.isPlaying) {
			powerModeLoop.Play();
		}
	}
	
	public virtual void  MusicHit (){
		Debug.Log("Music Hit message trigger");
		
		go = GameObject.Find("music");
		// The setting changes only when an object named "music" is found. Its shared material
		// holds the button texture, so the change shows on every renderer that uses that material.
		if(PlayerPrefs.GetString("music")=="on") {
			if(go != null) {
					go.renderer.sharedMaterial.mainTexture = music_off;
				PlayerPrefs.SetString("music", "off");
				Stop_Music();
			}
		} else if(PlayerPrefs.GetString("music")=="off") {
			if(go != null) {
				go.renderer.sharedMaterial.mainTexture = music_on;
				PlayerPrefs.SetString("music", "on");
				Play_Music();
				// Meditative
				PlayerPrefs.SetInt("Achievement_Quite_Riot_Status", 0);
			}
		}
	}
	
	
	public virtual void  Main (){}
}
