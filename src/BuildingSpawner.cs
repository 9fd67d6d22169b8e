/*
 * Spawns a pair of random building prefabs, one at each of two spawn points, whenever the player's
 * z position reaches a threshold. Update checks the threshold each frame and then moves it ahead
 * of the player. SpawnBuildings picks the prefabs, turns the first building to -90 degrees about y
 * and the second to 90 degrees, and schedules each for destruction.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class BuildingSpawner : MonoBehaviour
{

    public float distanceToSpawn = 2f;
    public float distanceBetweenSpawns = 1f;
    public Transform SpawnPoint1;
    public Transform SpawnPoint2;
    public GameObject[] BuildingPrefab;
    public float offSet = 5f;
    public float delayToDestroy = 15f;

    public Transform player1;
    private int randomPrefab;
    private float offSetZ;


    void Update()
    {
        if (player1.position.z >= distanceToSpawn)
        {
            SpawnBuildings();
            // The threshold is reset from the player's current z, so there is one spawn per
            // distanceBetweenSpawns of travel; for example, a player at z 10.3 with spacing 1 sets
            // the next spawn at 11.3.
            distanceToSpawn = player1.position.z + distanceBetweenSpawns;
            
        }
    }

    void SpawnBuildings()
    {
        // Integer Range excludes the upper bound, so the index runs from 0 to Length-1; an empty
        // prefab array makes index 0 invalid and throws.
        randomPrefab = UnityEngine.Random.Range(0, BuildingPrefab.Length);
        offSetZ = UnityEngine.Random.Range(0, offSet);
        GameObject obj = Instantiate(BuildingPrefab[randomPrefab], new Vector3(SpawnPoint1.position.x, SpawnPoint1.position.y, SpawnPoint1.position.z), Quaternion.identity);
        // Each building is removed delayToDestroy seconds after spawning, which is 15 by default.
        Destroy(obj, delayToDestroy);
        obj.transform.rotation = Quaternion.Euler(0f, -90f, 0f);


        randomPrefab = UnityEngine.Random.Range(0, BuildingPrefab.Length);
        offSetZ = UnityEngine.Random.Range(0, offSet);
        GameObject obj1 = Instantiate(BuildingPrefab[randomPrefab], new Vector3(SpawnPoint2.position.x, SpawnPoint2.position.y, SpawnPoint2.position.z), Quaternion.identity);
        Destroy(obj1, delayToDestroy);
        obj1.transform.rotation = Quaternion.Euler(0f, 90f, 0f);

    }
}
