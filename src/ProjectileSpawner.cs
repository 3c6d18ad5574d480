/*
 * Every projectileSpawnRate seconds, starting one interval after Start, spawns a copy of the
 * projectile prefab at this object's position and rotation. It then adds the camera rig's starting
 * upward speed to that copy's speed.
 */
using UnityEngine;

public class ProjectileSpawner : MonoBehaviour {

	private Transform myTransform;
	public GameObject projectile;
	public float projectileSpawnRate = 0.3f; // every x seconds
	
	private GameObject tempProjectile;
	private Projectile tempProjectileScript;
	public CharacterAndMainCamera characterAndMainCamera;
	
	public virtual void  Start (){
		myTransform = transform;
		InvokeRepeating("SpawnProjectile", projectileSpawnRate, projectileSpawnRate);
	}
	
	public virtual void SpawnProjectile (){
		tempProjectile = Instantiate(projectile, myTransform.position, myTransform.rotation) as GameObject;
		tempProjectileScript = tempProjectile.GetComponent("Projectile") as Projectile;
		tempProjectileScript.SetSpeed(characterAndMainCamera.startingUpMoveSpeed);
	}
	
	
	public virtual void  Main (){}
}
