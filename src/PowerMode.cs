/*
 * Runs the power meter. Kills add PowerIncreasePerHit to Power, capped at 100, and a full meter
 * plays a sound and shows a prompt. A double tap on a full meter enters power mode. Power then
 * drains over PowerModeDuration seconds while the camera rig's speed multiplier follows
 * PowerModeEffect, and at zero ExitPowerMode restores the character, sword, multiplier and music.
 * Update does this each frame in a fixed order: redraw the meter, announce a full meter, check for
 * a double tap, then drain.
 */
using UnityEngine;

public class PowerMode : MonoBehaviour {

	/// <summary>
	/// Measured on a 0–100 scale; UpdateMeter uses Power/100 as the x scale of the bar.
	/// </summary>
	private float Power;
	private bool InPowerMode;
	public float PowerTimeLeft;
	
	private float delay = 0.5f;
	private bool one_click = false;
	private float timer_for_double_click = 0;
	
	/// <summary>
	/// Makes the full-meter sound and prompt fire once per fill; ExitPowerMode clears it.
	/// </summary>
	private bool meterJustFilled = false;
	
	public GameObject PowerMeter;
	public Transform PowerMeterRoot;
	
	public float PowerIncreasePerHit = 100;
	public float PowerModeDuration = 5;
	public AnimationCurve PowerModeEffect;
	
	public MeshRenderer bustemUpText;
	public Animator bustemUpAnimator;
	
	public CharacterObject character;
	public Sword sword;
	public CharacterAndMainCamera characterMainCameraScript;
	
	public Animator animator;
	
	public int currentLevelLocal;
	
	public int specialPowerUseCount;
	
	public Sounds sounds;
	private Music music;
	
	private GPGSReportingScript gpgsScript;
	
	public virtual void  Start (){
		GameObject go = GameObject.FindGameObjectWithTag("Music");
				if(go!=null) music = go.GetComponent("Music") as Music;
				if(music!=null) music.Play_NormalMusic();
	}
	
	public virtual void  Update (){
		
		
		UpdateMeter();
		
		if(Power>=100 && !meterJustFilled) {
			//power mode on message
			sounds.Play_PowerModeOnSound();
			bustemUpText.enabled = true;
			bustemUpAnimator.SetBool("powerMode", true);
			meterJustFilled = true;
		}
		
		
		// A double tap at a full meter reports the achievement and counts toward three uses.
		if(CheckDoubleClick() && Power>=100) {
			Debug.Log("Double Click");
			
			// The reporter is looked up again on each activation, so the scene needs that object.
			gpgsScript = GameObject.Find("Google Play Game Services").GetComponent("GPGSReportingScript") as GPGSReportingScript;
			
			gpgsScript.reportAchivement("ACHIEVEMENT_ID_SPECIAL_POWER_USED");
			specialPowerUseCount = specialPowerUseCount + 1;
			// The count lives only on this component and is not saved, so it counts uses within
			// one scene and drops back to 0 after the report.
			if(specialPowerUseCount==3) {
				Debug.Log("-----------------------------------------------------------------------------------------");
				gpgsScript.reportAchivement("ACHIEVEMENT_ID_SPECIAL_POWER_USED_THREE_TIMES");
				specialPowerUseCount = 0;
			}
			
			
			EnterPowerMode();
		}
		
		if(InPowerMode){
			ReducePowerTime();
			// The curve is read at the fraction of Power left; for example, Power 50 evaluates it
			// at 0.5.
			characterMainCameraScript.SetPowerModeMultiplier(PowerModeEffect.Evaluate(Power/100));
			
			if(Power<=0) ExitPowerMode();
		}
		
	}
	
	public virtual void  EnterPowerMode (){
		if(Power>=100){
			character.TurnPowerModeOn();
			sword.TurnPowerModeOn();
			PowerTimeLeft = PowerModeDuration;
			animator.SetBool("powerMode", true);
			bustemUpText.enabled = false;
			bustemUpAnimator.SetBool("powerMode", false);
			
			if(music!=null) music.Play_PowerModeOnMusic();
			InPowerMode=true;
		}
	}
	
	public virtual void  ExitPowerMode (){
		character.TurnPowerModeOff();
		sword.TurnPowerModeOff();
		characterMainCameraScript.SetPowerModeMultiplier(0);
		meterJustFilled=false;
		
		animator.SetBool("powerMode", false);
		
		if(music!=null) music.Play_NormalMusic();
		InPowerMode=false;
	}
	
	public virtual void  UpdateMeter (){
		float percent = Power/100;
		Vector3 temp = PowerMeter.transform.localScale;
		temp.x = percent;
		PowerMeter.transform.localScale = temp;
	}
	
	public virtual void  ReducePowerTime (){
		PowerTimeLeft-=Time.deltaTime;
		
		if(PowerTimeLeft<0) PowerTimeLeft=0;
		
		// Power mirrors the time left as a percentage: with a duration of 5 and 2 seconds left,
		// Power is 40.
		Power = PowerTimeLeft/PowerModeDuration*100;
	}
	
	
	public virtual void PlayerKilledADangerObject (){
		// Kills made during power mode do not refill the meter.
		if(!InPowerMode) {
			Power +=PowerIncreasePerHit;
			if(Power>100) Power = 100;
		}
	}
	
	/// <summary>
	/// A second click within delay (0.5 s) of the first returns true. Example: clicks at 1.0 and
	/// 1.3 count as a double tap. With clicks at 1.0 and 1.7, a frame after 1.5 drops the first
	/// click, so the second starts a new pair.
	/// </summary>
	public virtual bool  CheckDoubleClick (){
			if (Input.GetMouseButtonDown (0)) {    
				if (!one_click) // first click no previous clicks
				{
					one_click = true;
					timer_for_double_click = Time.time; // save the current time
				} else {
					one_click = false; // found a double click, now reset
					return true;
				}
			}
			if (one_click) {
				if ((Time.time - timer_for_double_click) > delay) {
					one_click = false; // too much delay, reset
				}    
			}
			return false;
	}
	
	
	public virtual void  Main (){}
}
