/*
 * Base behaviour that forwards Awake, Start, Update and FixedUpdate to virtual construct, begin,
 * process and processFixed, and skips the per-frame hooks while the object is paused or
 * deactivated. Pausing takes a snapshot of every non-kinematic 2D rigidbody and Animation in the
 * hierarchy, freezes them, and restores them on unpause. Objects handed out by a CacheGroup keep a
 * reference to it, so putAway can return them to the pool.
 */
using System.Collections.Generic;
using UnityEngine;

public class Proto : MonoBehaviour 
{
	private bool Paused = false;
	private bool Active = true;
	private bool Started = false;
	
	[HideInInspector] public CacheGroup cacheGroup;
	
	/// <summary>
	/// Base for one frozen element; its default pause does nothing.
	/// </summary>
	private class PauseableElementState
	{
		public virtual void pause(bool doPause) {}
	}

	private class PERigidbodyState : PauseableElementState
	{
		private Rigidbody2D	Body;
		private Vector2		Velocity;
		private float		AngularVelocity;
	
		public PERigidbodyState(Rigidbody2D body)
		{
			// Bodies that are already kinematic are skipped, so unpausing never turns them
			// dynamic.
			if(body.isKinematic)
				Body = null;
			else
				Body = body;
				
			Velocity = new Vector2(0, 0);
			AngularVelocity = 0;
		}

		public override void pause(bool doPause)
		{
			if(Body == null) return;

			if(doPause)
			{
				Velocity = Body.velocity;
				AngularVelocity = Body.angularVelocity;
				
				// Switching to kinematic stops the physics from moving the body; the velocities
				// are saved first so unpause can restore them.
				Body.isKinematic = true;
			}
			else
			{
				Body.isKinematic = false;
				
				Body.velocity = Velocity;
				Body.angularVelocity = AngularVelocity;
			}
		}
	}
	
	
	private class PEAnimationState : PauseableElementState
	{
		private Animation AnimationComponent;
		
		private float[] AnimationSpeed;
		
		public PEAnimationState(Animation anim)
		{
			AnimationComponent = anim;
			
			// One slot for each state, filled in enumeration order; unpause matches states back by
			// that same order.
			AnimationSpeed = new float[com.animation.count(anim)];
		}

		public override void pause(bool doPause)
		{
			if(doPause)
			{
				int i = 0;
				foreach(AnimationState state in AnimationComponent)
				{
					AnimationSpeed[i] = state.speed;
					state.speed = 0f;
					i++;
				}
			}
			else
			{
				int i = 0;
				if(AnimationComponent == null) Debug.LogWarning("# unexpected condition!");
				
				if(AnimationComponent != null)
				{
					foreach(AnimationState state in AnimationComponent)
					{
						// Any state beyond the saved count resumes at speed 1.
						state.speed = i < AnimationSpeed.Length ? AnimationSpeed[i] : 1f;
						i++;
					}
				}
			}
		}
	}
	

	private List<PauseableElementState> ElementStates = new List<PauseableElementState>();
	
	
	//----------------------
	// WARNING!!! All non-virtual method are final and cannot be overriden!
	//----------------------


	//
	// Main logic flow
	
	void	Awake()			{ construct();	 }
	
	/// <summary>
	/// The Started flag stops Unity's Start from running begin a second time when CacheGroup.get
	/// has already called start.
	/// </summary>
	void 	Start() 		{ if(!Started) start();		}
	
	void 	Update () 		{ if(Active && !Paused) process(); 			}
	
	void	FixedUpdate()	{ if(Active && !Paused) processFixed();	}	
	
	
	// subclass this
	
	public virtual void construct() 	{}
	public virtual void begin() 		{}
	public virtual void process() 		{}
	public virtual void processFixed()	{}
	
	
	/// <summary>
	/// This can run again each time a pool hands the object out.
	/// </summary>
	public void start()					{ begin(); Started = true; }
	
	
	//
	// Assorted functionality
	
	public bool cached()				{ return cacheGroup != null; }
	
	/// <summary>
	/// Objects that did not come from a pool are left where they are.
	/// </summary>
	public void putAway()				
	{ 
		if(cacheGroup != null)
		{
			transform.parent = cacheGroup.transform;
			gameObject.SetActive(false);
		}
	}
	

	public void pause(bool doPause)			
	{ 
		// Pausing again keeps the first snapshot, taken while the bodies and clips still moved.
		if(doPause && Paused) return;
		// Unpausing when not paused walks an empty list, so nothing changes.
		Paused = doPause;
		
		
		// if pausing, collect states of all the pauseable elemnents
		if(doPause) 
		{ 
			// The hierarchy is scanned again on each pause, so children added since the last pause
			// are included.
			ElementStates.Clear();
			collectPauseableElementStates(transform);
			
			foreach(PauseableElementState element in ElementStates) element.pause(true);
		}
		else
		{
			foreach(PauseableElementState element in ElementStates) element.pause(false);
			
			ElementStates.Clear();
		}
	}

	public bool paused() 					{ return Paused; 	}
	

	public void activate(bool doActivate)	{ Active = doActivate; }
	
	public bool isActive()					{ return Active; }


	
	
	
	// recursive method
	private void collectPauseableElementStates(Transform t)
	{
		// Children are visited depth first, before the node itself.
		for(int i = 0; i < t.childCount; i++)
		{
			collectPauseableElementStates(t.GetChild(i));
		}
		
		if(t.rigidbody2D) ElementStates.Add(new PERigidbodyState(t.rigidbody2D));

		Animation anim = t.gameObject.GetComponent<Animation>();
		if(anim) ElementStates.Add(new PEAnimationState(anim));
	} 
}
