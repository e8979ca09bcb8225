/*
 * Builds an endless climb under the main camera: it places a cave background every 10 units and a
 * floor every 2 units as the camera nears them, with optional pickups on each floor. Static
 * fields, reset in Start, carry the score parts and settings that the in-game GUI reads.
 */
using UnityEngine;

public class GameController : MonoBehaviour {
	public GameObject cave1BackgroundPrefab;
	public GameObject[] floorsPrefabs;
	public GameObject[] pickupPrefabs;
	public GUIText pointsText;
	public static int minPointsEarnedGlobal;
	public int minPointsEarned = 2000;
	public int pointsEarnedMulti = 100;
	public static int pointsEarnedMultiGlobal = 100;
	public static int pointEarned;
	public static int pointEarnedFloors;
	public static int pointEarnedEnemies;
	public static int pointEarnedPickups;
	public static bool isPreReady = true;
	public static int extraSpeedPercent = 0; // 0 - 100
	private int lastSpawn = 10;
	private int lastSpawnFloor = 2;
	
	void  Start (){
		minPointsEarnedGlobal = minPointsEarned;
		pointsEarnedMultiGlobal = pointsEarnedMulti;
		pointEarned = 0;
		pointEarnedFloors = 0;
		pointEarnedEnemies = 0;
		pointEarnedPickups = 0;
		isPreReady = true;
		ControlBasics.modeClassicExtreme = 1;
	}
	
    void Update()
    {
        pointsText.text = "points: " + (lastSpawnFloor + pointEarned) + "\n";
        pointEarnedFloors = lastSpawnFloor;
				
        if (Camera.mainCamera.transform.position.y > lastSpawn)
        {
            lastSpawn += 10;
			Instantiate(cave1BackgroundPrefab, new Vector3(0, lastSpawn, 0), Quaternion.identity);
        }
				
        if (Camera.mainCamera.transform.position.y > lastSpawnFloor - 8)
        {
			lastSpawnFloor += 2;
			// The floor pick is a 10-wide index window that slides up one index per 50 units: at
			// height 120 with 15 prefabs it spans indices 2 to 11, and once rangeMin passes Length
			// minus 10 it stays on the last ten.
			int rangeMin = lastSpawnFloor/50;
			int floorMin = 0;
			int floorMax = 10;
			if(rangeMin <= floorsPrefabs.Length - floorMax) {
				floorMin = rangeMin;
				floorMax = rangeMin + floorMax;
			} else {
				floorMin = floorsPrefabs.Length - floorMax;
				floorMax = floorsPrefabs.Length;
			}
            Instantiate(floorsPrefabs[Random.Range( floorMin, floorMax )], new Vector3(0, lastSpawnFloor, 0), Quaternion.identity);
			
			int countPickup = 1;
			// This uses the floor score set at the top of this frame, before the increment: at 250
			// only the first three pickup prefabs may drop, each with its dropChance percent.
			int dropMultiplier = 1 + pointEarnedFloors/100;
			foreach(GameObject pickUp in pickupPrefabs) 
			{
				if (countPickup <= dropMultiplier && (Random.Range(0,100) < pickUp.GetComponent<PickupExtreme>().dropChance)) {
					Instantiate(pickUp, new Vector3(Random.Range(-4f,4f), lastSpawnFloor + 1 , 0), Quaternion.identity);
				}
				countPickup++;
			}
        }
    }
}
