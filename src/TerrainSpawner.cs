/*
 * Spawns terrain segments 25 units apart as this object climbs, all using one texture chosen from
 * the saved level number. Each new segment gets danger and bonus objects scattered around its
 * centre, and two more danger kinds join after set times since the level loaded. The oldest of
 * three kept segments is destroyed as each new one appears.
 */
using UnityEngine;

[System.Serializable]
public class TerrainSpawner : MonoBehaviour{
	private Transform myTransform;
	public GameObject TerrainObject;
	/// <summary>
	/// Vertical spacing between segments, also the height step in Update's trigger.
	/// </summary>
	private int scaleYOfTerrainObject = 25;
	/// <summary>
	/// Starting at 1 puts the first segment at y 25, with a trigger height of 0.
	/// </summary>
	private int numberOfTerrainObjectsSpawned = 1;
	
	private Vector3 positionToSpawnNewTerrain;
	private GameObject newTerrainObject;
	private GameObject oldTerrainObject;
	private GameObject oldestTerrainObject;
	
	private GameObject tempDangerObject;
	public GameObject DangerObject;
	public int frequencyOfDangerObjectsSpawned = 4;
	
	public int timeDelayToStartSpawningDangerObject2 = 20;
	public GameObject DangerObject2;
	public int frequencyOfDangerObject2Spawned = 1;
	
	public int timeDelayToStartSpawningDangerObject3 = 80;
	public GameObject DangerObject3;
	public int frequencyOfDangerObject3Spawned = 1;
	
	private GameObject tempBonusObject;
	public GameObject BonusObject;
	public int frequencyOfBonusObjectsSpawned = 6;
	
	
	public Texture[] listOfTerrainTextures;
	private int terrainTextureNumber;
	public Renderer Terrain_first_MainImageRenderer;
	
	// Use this for initialization
	public virtual void Start (){
		myTransform = transform;
		positionToSpawnNewTerrain.z = 20;
		
		// A level number above the texture count picks a random texture; otherwise level 3 with
		// five textures uses index 2.
		if(PlayerPrefs.GetInt("acc_levelNumber") > listOfTerrainTextures.Length)
			terrainTextureNumber = Random.Range (0, listOfTerrainTextures.Length);
		else
			terrainTextureNumber = PlayerPrefs.GetInt("acc_levelNumber")-1;
		
		Terrain_first_MainImageRenderer.material.mainTexture = listOfTerrainTextures[terrainTextureNumber];
		
	}
	
	// The spawner climbs with the rig; once it has passed the last segment spawned, the next one is
	// spawned so that one segment always lies ahead.
	public virtual void Update (){
		// With the count at 2, reaching y 25 spawns a segment at y 50 and raises the count to 3.
		if(myTransform.position.y >= (numberOfTerrainObjectsSpawned-1) * scaleYOfTerrainObject) SpawnTerrainObject();
	}
	
	public virtual void SpawnTerrainObject (){
		positionToSpawnNewTerrain.y = numberOfTerrainObjectsSpawned * scaleYOfTerrainObject;
		// The oldest segment is destroyed and the others shift down one slot before the new one
		// fills the newest.
		Destroy (oldestTerrainObject);
		oldestTerrainObject = oldTerrainObject;
		oldTerrainObject = newTerrainObject;
		newTerrainObject = Instantiate(TerrainObject, positionToSpawnNewTerrain, myTransform.rotation)  as GameObject;
		newTerrainObject.transform.GetChild(0).renderer.material.mainTexture = listOfTerrainTextures[terrainTextureNumber];
		numberOfTerrainObjectsSpawned++;
		
		// Runs after the new segment and its position are set, because both spawners place and
		// parent objects relative to them.
		SpawnDangerObjects();
		SpawnBonusObjects();
	}
	
	public virtual void SpawnDangerObjects (){
		for(int i = 0; i < frequencyOfDangerObjectsSpawned ; i++){
			// The int overload gives a whole-number x from -10 to 9, while y is a float within 10
			// units of the segment's centre.
			float x = Random.Range(-10, 10);
			float y = Random.Range(-10 + positionToSpawnNewTerrain.y, 10 + positionToSpawnNewTerrain.y);
			tempDangerObject = Instantiate(DangerObject, new Vector3(x, y, 0), myTransform.rotation) as GameObject;
			// Parenting makes each danger go away when its segment is destroyed.
			tempDangerObject.transform.parent = newTerrainObject.transform;
		}
		// With the default delays, only the first danger kind appears before 20 seconds, and all
		// three appear from 80 seconds.
		if(Time.timeSinceLevelLoad >= timeDelayToStartSpawningDangerObject2){
			for(int i = 0; i < frequencyOfDangerObject2Spawned ; i++){
				float x = Random.Range(-10, 10);
				float y = Random.Range(-10 + positionToSpawnNewTerrain.y, 10 + positionToSpawnNewTerrain.y);
				tempDangerObject = Instantiate(DangerObject2, new Vector3(x, y, 0), myTransform.rotation) as GameObject;
				tempDangerObject.transform.parent = newTerrainObject.transform;
			}
		}
		if(Time.timeSinceLevelLoad >= timeDelayToStartSpawningDangerObject3){
			for(int i = 0; i < frequencyOfDangerObject3Spawned ; i++){
				float x = Random.Range(-10, 10);
				float y = Random.Range(-10 + positionToSpawnNewTerrain.y, 10 + positionToSpawnNewTerrain.y);
				tempDangerObject = Instantiate(DangerObject3, new Vector3(x, y, 0), myTransform.rotation) as GameObject;
				tempDangerObject.transform.parent = newTerrainObject.transform;
			}
		}
	}
	
	public virtual void SpawnBonusObjects (){
		for(int i = 0; i < frequencyOfBonusObjectsSpawned ; i++){
			float x = Random.Range(-10, 10);
			float y = Random.Range(-10 + positionToSpawnNewTerrain.y, 10 + positionToSpawnNewTerrain.y);
			tempBonusObject = Instantiate(BonusObject, new Vector3(x, y, 0), myTransform.rotation) as GameObject;
			// Parented like the dangers, so bonuses go with their segment.
			tempBonusObject.transform.parent = newTerrainObject.transform;
		}
	}
	
	public virtual void Main (){
	}
}
