/*
 * Each time the player's z reaches a moving threshold, spawns a random car prefab at every spawn
 * point except one chosen at random. Each car is destroyed after delayToDestroy seconds.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class blockSpawner : MonoBehaviour
{
    public float distanceToSpawn = 2f;
    public float distanceBetweenSpawns = 1f;
    public Transform[] SpawnPoints;
    public GameObject[] CarPrefab;
    public float offSet = 5f;
    public float delayToDestroy = 15f;

    public Transform player1;
    private int randomPrefab;
    private float offSetZ;


    void Update()
    {
        if(player1.position.z >= distanceToSpawn)
        {
            SpawnBlocks();
            distanceToSpawn = player1.position.z + distanceBetweenSpawns;
        }
    }

    void SpawnBlocks()
    {
        // The skipped index always leaves one gap per wave; with three spawn points, each wave
        // fills two.
        int randomPoint = UnityEngine.Random.Range(0, SpawnPoints.Length);

        for (int i = 0; i < SpawnPoints.Length; i++)
        {
            if (randomPoint != i)
            {
                randomPrefab = UnityEngine.Random.Range(0, CarPrefab.Length);
                // Each car is moved forward along z by a random 0 to offSet, which is 5 by
                // default, so the cars in a wave are staggered.
                offSetZ = UnityEngine.Random.Range(0, offSet);

                GameObject obj = Instantiate(CarPrefab[randomPrefab], new Vector3(SpawnPoints[i].position.x, SpawnPoints[i].position.y, SpawnPoints[i].position.z + offSetZ), Quaternion.identity);
                Destroy(obj, delayToDestroy);
            }
        }
    }
}
