using UnityEngine;

/// <summary>
/// Reapplies every frame and on enable, so values changed by animations take effect immediately.
/// </summary>
public class Animate<T> : MonoBehaviour 
{
	public Transform[]	Groups;	// iterates all children and applies animation
	/// <summary>
	/// Either list may be empty but not null, or the foreach throws.
	/// </summary>
	public T[]			Objects; // object to apply the effect

	void Update()
	{
		applyAllParameters();
	}

	void OnEnable()
	{
		applyAllParameters();
	}
	
	protected virtual void applyParameters(T o)
	{
	}
	
	protected virtual T getObject(Transform t)
	{
		return default(T);
	}
	
	private void applyAllParameters()
	{
		foreach(Transform t in Groups)
			applyParametersRecursive(t);

		foreach(T o in Objects)
			applyParameters(o);
	}
	
	private void applyParametersRecursive(Transform t)
	{
		// Only direct children and the group itself are affected, despite the recursive name.
		for(int i = 0; i < t.childCount; i++) 
		{
			// Children lacking the component yield null, which the overrides ignore.
			applyParameters( getObject(t.GetChild(i)) );
		}
		
		applyParameters( getObject(t) );
	}
}



//
// AnimateAlpha: set alpha to all specified objects - effectively fading them in or out (it's just one way!)
public class AnimateAlpha : Animate<Renderer>
{
	public ParamFloat	AlphaMultiplier;
	public float 		Alpha = 1;

	protected override void applyParameters(Renderer r)
	{
		if(r != null)
		{
			// Accessing material creates a per-renderer instance, so shared materials are not
			// changed.
			Material m = r.material;
			
			if(m != null)
			{
				// Keeps the material's colour and only overwrites alpha; a multiplier of 0.5 with
				// Alpha 0.8 gives 0.4.
				m.color = new Color(m.color.r, m.color.g, m.color.b, Alpha * (AlphaMultiplier == null ? 1 : AlphaMultiplier.Param));
			}
		}
	}
	
	protected override Renderer getObject(Transform t)
	{
		return t.renderer;
	}
}


//
// AnimateColor: set color to all specified objects
public class AnimateColor : Animate<Renderer>
{
	public ParamFloat	AlphaMultiplier;
	public Color 		Color = new Color(1, 1, 1, 1);

	protected override void applyParameters(Renderer r)
	{
		if(r != null)
		{
			Material m = r.material;
			
			if(m != null)
			{
				// Replaces the whole colour, tint included, every frame.
				m.color = new Color(Color.r, Color.g, Color.b, Color.a * (AlphaMultiplier == null ? 1 : AlphaMultiplier.Param));
			}
		}
	}
	
	protected override Renderer getObject(Transform t)
	{
		return t.renderer;
	}
}


//
// AnimateTextColor: set text color to all specified objects
public class AnimateTextColor : Animate<TextMesh>
{
	public ParamFloat	AlphaMultiplier;
	public Color 		Color = new Color(1, 1, 1, 1);

	protected override void applyParameters(TextMesh tm)
	{
		if(tm != null)
		{
			// Alpha is the colour's alpha scaled by the shared parameter, as in AnimateColor.
			tm.color = new Color(Color.r, Color.g, Color.b, Color.a * (AlphaMultiplier == null ? 1 : AlphaMultiplier.Param));
		}
	}
	
	protected override TextMesh getObject(Transform t)
	{
		return t.GetComponent<TextMesh>();
	}
}


//
// Implements a single float parameter that can be shared between anim effects (avoids creating difference instances
// of the effect just to differentiate the values
public class ParamFloat : MonoBehaviour
{
	/// <summary>
	/// One value can drive several effect components at once.
	/// </summary>
	public float Param;
}
