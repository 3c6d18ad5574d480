/*
 * Plays sound effects, most of them only while the "fx" PlayerPrefs string is "on", and lets a
 * scene button toggle that setting. MainGame, PowerMode and Sword call its Play methods. FxHit
 * flips the setting, swaps the button texture loaded in Start, and clears the achievement flag
 * that MainGame.Start sets when both sound settings are off.
 */
using UnityEngine;

public class Sounds : MonoBehaviour {

	public AudioSource bonusCollectSound;
	public AudioSource swordSwipeSound;
	public AudioSource DangerObjectDieSound1;
	public AudioSource DangerObjectDieSound2;
	public AudioSource DangerObjectDieSound3;
	public AudioSource PowerModeOnSound;
	
	public Texture fx_on;
	public Texture fx_off;
	
	public Texture music_on;
	public Texture music_off;
	
	public GameObject go;
	
	// Use this for initialization
	public virtual void  Start (){
		fx_on = Resources.Load("Textures/Buttons/fx") as Texture;
		fx_off = Resources.Load("Textures/Buttons/fxOff") as Texture;
		music_on = Resources.Load("Textures/Buttons/music") as Texture;
		music_off = Resources.Load("Textures/Buttons/musicOff") as Texture;
	}
	
	public virtual void  Play_bonusCollectSound (){
		// Stop before Play restarts the clip, so quick repeats cut off the earlier sound.
		if(PlayerPrefs.GetString("fx")=="on") {
			bonusCollectSound.Stop();
			bonusCollectSound.Play();
		}
	}
	
	public virtual void  Play_SwordSwipeSound (){
		if(PlayerPrefs.GetString("fx")=="on") {
			swordSwipeSound.Stop();
			swordSwipeSound.Play();
		}
	}
	
	public virtual void Play_DangerObjectDieSound (){
		if(PlayerPrefs.GetString("fx")=="on") {
			
			int randomInt = UnityEngine.Random.Range(0, 3);
			if(randomInt==0) {
				DangerObjectDieSound1.Play();
			} else if(randomInt==1) {
				DangerObjectDieSound2.Play();
			} else if(randomInt==2) {
				DangerObjectDieSound3.Play();
			}
		}
	}
	
	/// <summary>
	/// This effect plays whatever the fx setting says.
	/// </summary>
	public virtual void  Play_PowerModeOnSound (){
		Debug.Log("Playing power mode");
		PowerModeOnSound.Stop();
		PowerModeOnSound.Play();
	}
	
	public virtual void  FxHit (){
		Debug.Log("FxHit Hit message trigger");
		
		go = GameObject.Find("fx");
		// A value other than "on" or "off" changes nothing here; Music.Start sets it to "on" when
		// it is missing.
		if(PlayerPrefs.GetString("fx")=="on") {
			if(go != null) {
					go.renderer.sharedMaterial.mainTexture = fx_off;
				PlayerPrefs.SetString("fx", "off");
			}
		} else if(PlayerPrefs.GetString("fx")=="off" && go != null) {
				go.renderer.sharedMaterial.mainTexture = fx_on;
				PlayerPrefs.SetString("fx", "on");
				// Special to turn off Quite Riot Achievement
				PlayerPrefs.SetInt("Achievement_Quite_Riot_Status", 0);
		}
		
	}
	
	public virtual void  Main (){}
}
