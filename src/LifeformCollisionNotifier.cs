/*
 * Holds a lifeform reference, but both collision handlers have empty bodies, so contacts here have
 * no effect.
 */
using UnityEngine;

public class LifeformCollisionNotifier: MonoBehaviour
{
	public Lifeform lifeform;
	
	void OnCollisionEnter2D(Collision2D collision)
	{
	}
	
	void OnTriggerEnter2D(Collider2D collider)
	{
	}
}
