/*
 * Builds a number from digit prefabs under Body and acts as a physics object that is removed after
 * too many hits, on hitting certain tags, when its lifetime runs out, or after a fade. Hitting
 * anything other than those tags or a dynamic particle starts the fade.
 */
using UnityEngine;

public class DigitTag: WorldElement
{
	public Transform Body;
	public GameObject[] Digits;
	public float FadeTime = 1.0f;
	public float LifeTime = 5.0f;
	
	private bool StartedFading = false;
	private float Alpha = 1.0f;
	/// <summary>
	/// Every collision uses up one of these, whatever its tag, so the fifth hit always removes the
	/// tag.
	/// </summary>
	private int CollisionsAllowed = 5;
	
	void OnCollisionEnter2D(Collision2D c)
	{
		CollisionsAllowed--;
		if( CollisionsAllowed <= 0 || c.collider.tag == "Floor" || c.collider.tag == "Empty")
		{
			remove ();
		}
		else
		if( c.collider.tag != "DynamicParticle" )
		{
			StartedFading = true;
		}
	}
	
	public override void elementProcess()
	{
		if( StartedFading )
		{
			// The fade takes FadeTime seconds.
			Alpha -= Time.deltaTime / FadeTime;
			if( Alpha <= 0 )
			{
				remove();
			}
			else
			{
				// The red, green and blue values are read from the first child's current, already
				// faded colour. Because of this, the darkening compounds from frame to frame on
				// top of the alpha.
				setColor( new Color( Body.GetChild(0).renderer.material.color.r * Alpha, Body.GetChild(0).renderer.material.color.g * Alpha, Body.GetChild(0).renderer.material.color.b * Alpha, Alpha ) );
			}
		}
		else
		{
			// The lifetime counts down only while no fade has started.
			LifeTime -= Time.deltaTime;
			if( LifeTime <= 0 )
			{
				remove();
			}
		}
	}
	
	public void setNumber( int n )
	{
		// n must be non-negative, because n%10 indexes Digits directly. The digits come out least
		// significant first. For example, 42 gives two objects, the first showing 2 and the second
		// showing 4.
		string s = string.Empty + n;
		int count = s.Length;
		float width = 0;
		GameObject[] digitObjects = new GameObject[count];
		for( int d = 0; d < count; d ++ )
		{
			digitObjects[d] = (GameObject)GameObject.Instantiate( Digits[n%10] );
			digitObjects[d].transform.parent = Body;
			n = n/10;
			width += digitObjects[d].renderer.bounds.size.x;
		}
		// Placement starts at the right edge of the centred total width and moves left, which puts
		// the least significant digit on the right. This lets 42 read correctly.
		float x = Body.position.x + width/2;
		foreach( GameObject g in digitObjects )
		{
			g.transform.position = new Vector3( x - g.renderer.bounds.extents.x, g.renderer.transform.position.y, g.renderer.transform.position.z );
			x -= g.renderer.bounds.size.x;
		}
		BoxCollider2D collider = GetComponent<BoxCollider2D>();
		// The collider covers the whole width of the number and uses the height of one digit.
		collider.size = new Vector2( width,  digitObjects[0].renderer.bounds.size.y );
	}
	
	public void setColor( Color col )
	{
		for( int t = 0; t < Body.childCount; t ++ )
		{
			Body.GetChild(t).renderer.material.color = col;
		}
	}
}
