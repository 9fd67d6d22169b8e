/*
 * On hitting a collider tagged Obstacle, disables player movement, asks the GameManager to end the
 * game, and removes all rigidbody constraints so the body can tumble.
 */
using UnityEngine;

public class PlayerCollision : MonoBehaviour
{
    public PlayerMovement movement;
    public GameObject player;
    public Rigidbody rb;

    void OnCollisionEnter(Collision collisionInfo)
    {
        if (collisionInfo.collider.tag == "Obstacle")
        {
            movement.enabled = false;
            FindObjectOfType<GameManager>().EndGame();
            rb.constraints = RigidbodyConstraints.None;
        }
    }

    
}
