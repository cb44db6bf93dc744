/*
 * Scrolls texture offsets sideways at Speed units per second, either on this renderer or on each
 * direct child's renderer when TextureGroup is set, and wraps the offset to keep it within one
 * unit.
 */
using UnityEngine;

public class ScrollTexture : Proto 
{
	public float Speed;
	public bool TextureGroup;	// if checked, will search children for textures and apply the effect to them instead
	
	public override void process () 
	{
		if(TextureGroup)
		{
			for(int i = 0; i < transform.childCount; i++)
				scrollTextureHorizontally(transform.GetChild(i).renderer.material, Speed);
		}
		else
		{
			scrollTextureHorizontally(renderer.material, Speed);
		}
	}




	private void scrollTextureHorizontally(Material material, float speed)
	{
		float x = material.mainTextureOffset.x;
		
		x += Time.deltaTime * Speed;
		
		// For example, an offset of 1.02 wraps to 0.02; the y offset is always written as 0.
		if(speed > 0)
		{
			if(x > 1.0f) 
				x = x - 1.0f;
		}
		else 
		if(speed < 0)
		{
			if(x < -1.0f) 
				x = x + 1.0f;
		}
		
		material.mainTextureOffset = new Vector2(x, 0);
	}
}
