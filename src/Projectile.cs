/*
 * Moves its object up along local y at moveSpeed units per second and destroys it destroyAfterTime
 * seconds after Start.
 */
using UnityEngine;

public class Projectile : MonoBehaviour {

	private Transform myTransform;
	
	public int moveSpeed;
	public int destroyAfterTime = 2;
	
	public virtual void  Start (){
		myTransform = transform;
		Invoke("DestroyObject", destroyAfterTime);
	}
	
	public virtual void  Update (){
		
		float tempY = myTransform.localPosition.y + Time.deltaTime * moveSpeed;
		Vector3 tempVect = myTransform.localPosition;
		tempVect.y = tempY;
		myTransform.localPosition = tempVect;
	}
	
	public virtual void  DestroyObject (){
		Destroy(gameObject);
	}
	
	public virtual void  SetSpeed (float characterSpeedIn){
		// The int cast truncates: a moveSpeed of 10 plus 3.7 becomes 13.
		moveSpeed = (int)(moveSpeed + characterSpeedIn);
	}
	
	
	public virtual void  Main (){}
}
