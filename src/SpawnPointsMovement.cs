/*
 * Moves this object forward along z by offset1 each physics step until its z reaches 150.
 */
using UnityEngine;

public class SpawnPointsMovement : MonoBehaviour
{
    public float offset1;

    void FixedUpdate()
    {
        if(transform.position.z < 150f)
        {
            transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + offset1);
        }
        
    }
}
