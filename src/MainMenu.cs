using UnityEngine;

/// <summary>
/// Only the back key is handled here; taps are ignored.
/// </summary>
public class MainMenu : MonoBehaviour {

	private Ray ray;
	private RaycastHit rayCastHit;
	
	public virtual void  Update (){
		//make sure we only catch left mouse clicks/taps
		if (Input.GetMouseButtonDown(0))
		{
		}
		
		// Back on the main menu quits the app.
		if(Input.GetKeyDown(KeyCode.Escape)) {
			// quit the game
			Application.Quit();
		}
		
	}
	
	
	public virtual void  Main (){}
}
