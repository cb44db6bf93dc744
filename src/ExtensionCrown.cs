/*
 * Crown attached to the bird. While linked, it reports its collisions to the bird, and it destroys
 * itself on touching the floor.
 */
using UnityEngine;

public class ExtensionCrown : Proto
{
    public Flappy flappy;

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (flappy)
            flappy.notifyOnContact(gameObject, collision);

        if (collision.collider.tag == "Floor")
            Destroy(gameObject);
    }

    public void detach(Vector2 velocity)
    {
        flappy = null;
    }
}
