/*
 * Forwards 2D collision and trigger entries to the bird, passing its own object as sender so
 * Flappy can tell which part was hit.
 */
using UnityEngine;

public class FlappyCollisionNotifier : MonoBehaviour
{
    public Flappy flappy;

	void OnCollisionEnter2D(Collision2D collision)
    {
        flappy.notifyOnContact(gameObject, collision);
	}

    void OnTriggerEnter2D(Collider2D collider)
    {
        flappy.notifyOnTrigger(gameObject, collider);
    }
}
