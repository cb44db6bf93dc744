/*
 * World effect that grows while Alpha stays above zero, tinting every section renderer with a
 * colour picked at random from Colors and premultiplied by Alpha. Once DropTime seconds have
 * passed, it starts the drop coroutine a single time, scattering TagsPerDrop digit tags that show
 * the number given to setNumber. When Alpha is zero or below, the element removes itself.
 */
using UnityEngine;
using System.Collections;

public class Column10Fx : WorldElement
{
	public float Speed = 1.0f;
	public float Scale = 0.3f;
	public float Alpha = 0.01f;
	public Transform SectionsGroup;
	public int TagsPerDrop = 10;
	public float RadialVelocity = 1.0f;
	public DigitTag DigitTagPrefab;
	public Color[] Colors;
	public float DropTime;
	private Renderer[] SectionRenderers;
	private Color ColorCurrent;
	private float CurrentTime = 0;
	private int NumberToDrop;
	private bool Dropped = false;

	public override void elementBegin()
	{
		SectionRenderers = SectionsGroup.GetComponentsInChildren<Renderer>(true);
		ColorCurrent = Colors[UnityEngine.Random.Range(0, Colors.Length)];

		gameObject.animation.Play("Column10Fx");

		applyAnimated();
	}

	public override void elementProcess()
	{
		// This class never writes Alpha, so removal waits for it to reach zero or below.
		if (Alpha > 0)
		{
			Scale += Time.deltaTime * Speed;
			gameObject.transform.localScale = new Vector3(Scale, Scale, 1);

			CurrentTime += Time.deltaTime;

			if (CurrentTime >= DropTime && !Dropped)
			{
                StartCoroutine("drop");
				Dropped = true;
			}
		}
		else
		{
			remove();
		}

		applyAnimated();
	}

	public void setNumber(int n)
	{
		NumberToDrop = n;
	}

	public void markAsDropped()
	{
		// Setting the flag early stops the timed drop from ever starting.
		Dropped = true;
	}

	private void applyAnimated()
	{
		foreach (Renderer aRenderer in SectionRenderers)
		{
			aRenderer.material.color = new Color(ColorCurrent.r * Alpha, ColorCurrent.g * Alpha, ColorCurrent.b * Alpha, Alpha);
		}
	}

	IEnumerator drop()
	{
		// Tags are spread evenly around a circle of radius Scale and fly outward in the same
		// direction; with 10 tags they are 36 degrees apart.
		float DropAngle = 2 * Mathf.PI / TagsPerDrop;
 
		for (int i = 0; i < TagsPerDrop; i++)
		{
			Quaternion quaternionRotation = Quaternion.identity; 
			quaternionRotation.eulerAngles = new Vector3(0, 0, UnityEngine.Random.Range(0, 360));
			DigitTag tag = ((GameObject)Instantiate(DigitTagPrefab.gameObject)).GetComponent<DigitTag>();
			tag.setNumber(NumberToDrop);
			tag.setColor(ColorCurrent);
			tag.transform.position = new Vector3(SectionsGroup.position.x + Mathf.Cos(DropAngle * i) * Scale, SectionsGroup.position.y + Mathf.Sin(DropAngle * i) * Scale, GSceneGame.ZOrderFX);
			tag.transform.rotation = quaternionRotation;
            GSceneGame.world.addElement(tag);
            
			tag.rigidbody2D.velocity = new Vector2(Mathf.Cos(DropAngle * i) * RadialVelocity, Mathf.Sin(DropAngle * i) * RadialVelocity);
			
			// Odd-indexed tags spin with a positive angular velocity, and even ones with a
			// negative one.
			if (i%2 > 0)
			{
				tag.rigidbody2D.angularVelocity = UnityEngine.Random.Range(100, 500);
			}
			else
			{
				tag.rigidbody2D.angularVelocity = UnityEngine.Random.Range(-100, -500);
			}
			// Yielding after each tag spawns one tag per frame.
			yield return 0;
		}
	}
}
