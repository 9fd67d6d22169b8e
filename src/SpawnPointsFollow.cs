/*
 * A timer grows by number2 every physics step. Once it passes neededNumber, this object's z is
 * snapped to the player's z plus offset1 on each step.
 */
using UnityEngine;

public class SpawnPointsFollow : MonoBehaviour
{
    public Transform player1;
    public float offset1;

    private float timer;
    public float number2 = 0.05f; // amount added to the timer every physics step
    public float neededNumber = 1f;

    private void FixedUpdate()
    {
        timer = timer + number2;
        Debug.Log(timer);
        // With the defaults 0.05 and 1, the timer passes 1 after about 20 steps. It is never
        // reset, so the snapping then runs on every step.
        if (timer > neededNumber)
        {
            transform.position = new Vector3(transform.position.x, transform.position.y, player1.position.z + offset1); //teleport
        }
        
    }
}
