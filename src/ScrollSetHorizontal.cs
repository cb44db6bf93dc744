/*
 * Scrolls a set of elements sideways at Speed times the world's FlightSpeedMul, and moves each
 * element to the opposite limit once its anchor crosses a limit, which makes an endless strip.
 * begin resolves any missing anchor by child name, and process needs every anchor to be found.
 */
using UnityEngine;

public class ScrollSetHorizontal : Proto 
{
	public Transform LimitLeft;
	public Transform LimitRight;
	public ScrollSetElement[] Elements;
	
	public float Speed = 1;
	
	public string AnchorName = "<Anchor>";

	public override void begin ()
	{
		// locate anchor elements in elements belonging to the set
		foreach(ScrollSetElement se in Elements)
		{
			if(se.Anchor == null)
			{
				// FindChild looks among direct children only.
				se.Anchor			= se.Element.FindChild(AnchorName);
			}
			
			if(se.Anchor == null)
			{
				Debug.LogError("ScrollSetElement anchor not found [Element: " + se.Element + "]");
			}
		}
	}
	
	//
	// Update scroll set elements
	public override void process () 
	{
		foreach(ScrollSetElement se in Elements)
		{
			Transform element		= se.Element.transform;
			// The anchor position is read before the move, so the wrap check uses last frame's
			// anchor position.
			Vector3 anchorPos		= se.Anchor.transform.position;

			// move the elements
			element.position = new Vector3(element.position.x + Speed * Time.deltaTime * GSceneGame.world.FlightSpeedMul, element.position.y, element.position.z);
			
			// move out of bounds elements back to the other limiter:
			if(Speed < 0)
			{
				if(anchorPos.x < LimitLeft.position.x)
				{
					// The element is placed so its anchor sits as far inside LimitRight as it had
					// passed LimitLeft. For example, with limits at -10 and 10, an anchor at -10.5
					// and the element 2.5 to its right, the new x is 10 - 0.5 + 2.5 = 12, which
					// puts the anchor at 9.5.
					element.position = new Vector3(LimitRight.position.x + (anchorPos.x - LimitLeft.position.x) + (element.position.x - anchorPos.x)   , element.position.y, element.position.z);
				}
			}
			else if(Speed > 0)
			{
				if(anchorPos.x > LimitRight.position.x)
				{
					element.position = new Vector3(LimitLeft.position.x + (anchorPos.x - LimitRight.position.x) + (element.position.x - anchorPos.x)   , element.position.y, element.position.z);
				}
			}
			
		}
	}

	
}

/// <summary>
/// Serializable so the array can be edited in the inspector; an empty Anchor is looked up by begin.
/// </summary>
[System.Serializable]
public class ScrollSetElement
{
	public Transform			Element;
	public Transform			Anchor;
}
