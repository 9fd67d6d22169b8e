/*
 * Spawns one random plant prefab at each of two spawn points whenever the player's z reaches a
 * threshold, and then moves that threshold ahead by distanceBetweenSpawns. Each plant gets a y
 * rotation picked from the rotation array and a random change to its y scale. Each plant is
 * destroyed after delayToDestroy seconds.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class PlantSpawner : MonoBehaviour
{

    public float distanceToSpawn = 2f;
    public float distanceBetweenSpawns = 1f;
    public Transform SpawnPoint1;
    public Transform SpawnPoint2;
    public GameObject[] PlantPrefab;
    public float offSet = 5f;
    public float delayToDestroy = 15f;

    public Transform player;
    private int randomPrefab;
    public float OffSetMaximumValue;
    private float scaleOffSet;
    private float offSetZ;

    private int randomRotation;
    public float[] rotation;




    void Update()
    {
        if (player.position.z >= distanceToSpawn)
        {
            SpawnPlants();
            // Resetting from the player's current z means a large jump in one frame still produces
            // only one spawn.
            distanceToSpawn = player.position.z + distanceBetweenSpawns;
        }
    }

    void SpawnPlants()
    {
        randomPrefab = UnityEngine.Random.Range(0, PlantPrefab.Length);
        offSetZ = UnityEngine.Random.Range(0, offSet);

        GameObject obj = Instantiate(PlantPrefab[randomPrefab], new Vector3(SpawnPoint1.position.x, SpawnPoint1.position.y, SpawnPoint1.position.z), Quaternion.identity);
        Destroy(obj, delayToDestroy);

        // Range(0, 2m) - m gives a uniform offset from -m to m; for example, an OffSetMaximumValue
        // of 0.5 adds between -0.5 and 0.5 to the y scale.
        scaleOffSet = Random.Range(0, 2 * OffSetMaximumValue) - OffSetMaximumValue;
        // The rotation array must hold at least one angle, because an empty array makes index 0
        // invalid and throws.
        randomRotation = Random.Range(0, rotation.Length);

        obj.transform.rotation = Quaternion.Euler(0f, rotation[randomRotation], 0f);
        // Only the y scale changes, and the offset is added to the scale that the prefab already
        // has.
        obj.transform.localScale = new Vector3(obj.transform.localScale.x, obj.transform.localScale.y + scaleOffSet, obj.transform.localScale.z);

        randomPrefab = UnityEngine.Random.Range(0, PlantPrefab.Length);
        offSetZ = UnityEngine.Random.Range(0, offSet);

        GameObject obj1 = Instantiate(PlantPrefab[randomPrefab], new Vector3(SpawnPoint2.position.x, SpawnPoint2.position.y, SpawnPoint2.position.z), Quaternion.identity);
        Destroy(obj1, delayToDestroy);

        scaleOffSet = Random.Range(0, 2 * OffSetMaximumValue) - OffSetMaximumValue;
        randomRotation = Random.Range(0, rotation.Length);

        obj1.transform.rotation = Quaternion.Euler(0f, rotation[randomRotation], 0f);
        obj1.transform.localScale = new Vector3(obj1.transform.localScale.x, obj1.transform.localScale.y + scaleOffSet, obj1.transform.localScale.z);

    }

}
