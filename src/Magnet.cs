/*
 * Stops any Block- or Ground-tagged body that enters the trigger, zeroing its velocity and making
 * it kinematic.
 */
using UnityEngine;

public class Magnet : MonoBehaviour
{
    void Start()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Block") || collision.CompareTag("Ground"))
        {
            Rigidbody2D rb = collision.GetComponent<Rigidbody2D>();
            rb.velocity = Vector2.zero;
            rb.isKinematic = true;
        }
    }
}
