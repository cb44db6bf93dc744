/*
 * Object pool for one prototype. initialize fills the group with Capacity inactive copies. get
 * hands out the first inactive child, or a fresh instance when none is left, after running its
 * start hook. Proto.putAway returns an object by reparenting it here and deactivating it.
 */
using UnityEngine;


public class CacheGroup : MonoBehaviour 
{
	public Proto Element;
	public int Capacity;

	public void initialize()
	{
		empty();

		for(int i = 0; i < Capacity; i++)
		{
			GameObject instance = Instantiate(Element.gameObject) as GameObject;
			instance.transform.parent = transform;
			
			instance.SetActive(false);
		}
	}
	
	public void empty()
	{
		com.hierarchy.deleteChildrenImmediate(transform);
	}
	
	/// <summary>
	/// A child counts as free when its own active flag is off; an overflow instance is created with
	/// no parent and joins the group only when putAway later reparents it.
	/// </summary>
	public GameObject get(bool activate = true)
	{
		GameObject cacheObject = getFirstInactiveElement();
		
		if(cacheObject == null) 
		{
			Debug.LogWarning("Cache group '" + name + "' doesn't contain any more unused objects, increasing capacity (nominal capacity: " + Capacity + ")");
			cacheObject = Instantiate(Element.gameObject) as GameObject;
		}
			
		// also call start
		Proto proto = cacheObject.GetComponent<Proto>();
		// Setting cacheGroup first is what lets putAway find this group, and start reruns begin so
		// a reused object resets itself.
		proto.cacheGroup = this;
		proto.start();
		
		cacheObject.SetActive(activate);
		
		return cacheObject;
	}

	
	private GameObject getFirstInactiveElement()
	{
		for(int i = 0; i < transform.childCount; i++) 
		{
			Transform t = transform.GetChild(i);
			
			if(t.gameObject.activeSelf == false) return t.gameObject;
		}
		
		return null;
	}
}
