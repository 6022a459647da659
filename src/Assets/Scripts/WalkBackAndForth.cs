/*
 * Walks a body back and forth at walkSpeed between its starting x and walkDistance to its right,
 * keeping its vertical velocity.
 */
using UnityEngine;

public class WalkBackAndForth : MonoBehaviour
{
    public float walkDistance;
    public float walkSpeed;
    private float startPosX;
    private int walkDir = 1;
    private Rigidbody2D rb;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        startPosX = transform.position.x;
    }

    void FixedUpdate()
    {
        rb.velocity = new Vector2(walkSpeed * walkDir, rb.velocity.y);
        // The body turns only after passing a bound: with a start of 0 and a distance of 3, it
        // reverses once x goes beyond 3.
        if (transform.position.x < startPosX)
        {
            walkDir = 1;
        }
        else if (transform.position.x - startPosX > walkDistance)
        {
            walkDir = -1;
        }
    }
}
