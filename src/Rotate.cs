/*
 * Spins its object every frame about rotateAroundVector; scaling by rotationSpeed and frame time
 * keeps the turn rate steady whatever the frame rate.
 */
using UnityEngine;

public class Rotate : MonoBehaviour {
	
	public float rotationSpeed;
	public Vector3 rotateAroundVector;
	
	[HideInInspector]
	public Transform myTransform;

	
	public virtual void  Awake (){
		myTransform = transform;
	}
	
	public virtual void  Update (){
		myTransform.Rotate(rotateAroundVector * Time.deltaTime * rotationSpeed);
	}
	
	
	public virtual void  Main (){}
}
