/*
 * Each physics step pushes the rigidbody forward along z and, while d or a is held, sideways along
 * x.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    public Rigidbody rb;
    public Transform player;
    public float forwardForce = 2000f;
    public float sideForce = 500f;
    
    
    
    void FixedUpdate()
    {
        // Inside FixedUpdate, deltaTime is the fixed step, so it scales the forward force. The
        // side pushes use VelocityChange, so they ignore mass.
        rb.AddForce(0, 0, forwardForce * Time.deltaTime);

        if (Input.GetKey("d"))
        {
            rb.AddForce(sideForce * Time.deltaTime,0,0,ForceMode.VelocityChange);
        }
        if (Input.GetKey("a"))
        {
            rb.AddForce(-sideForce * Time.deltaTime, 0, 0, ForceMode.VelocityChange);
        }
    }
}
