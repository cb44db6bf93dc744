using UnityEngine;

/// <summary>
/// Base for collectible creatures. Its sealed begin and process steps forward to overridable
/// lifeform hooks. consume replaces the creature with a fly effect and then runs the subclass's
/// reward action.
/// </summary>
public class Lifeform: WorldElement
{
	public GameObject Body;
	
	public sealed override void elementBegin()
	{
		lifeformBegin();
	}
	
	public sealed override void elementProcess()
	{
		lifeformProcess();
	}
	
	public virtual void lifeformBegin()
	{
	}
	
	public virtual void lifeformProcess()
	{
	}
	
	public void disappear()
	{
		// The effect appears at the body's x and y, but at the effects depth instead of the
		// creature's own.
		FlyFx fx = ((GameObject)GameObject.Instantiate( GSceneGame.obj.flyFx.gameObject, new Vector3( Body.transform.position.x, Body.transform.position.y, GSceneGame.ZOrderFX ), Quaternion.identity )).GetComponent<FlyFx>();
		GSceneGame.world.addElement( fx );
		remove();
	}
	
	public void consume()
	{
		// The reward action runs after remove, so action must not depend on the creature still
		// being in the world.
		disappear();
		action ();
	}
	
	virtual protected void action()
	{
	}
}
