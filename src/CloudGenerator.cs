using UnityEngine;
using System.Collections.Generic;

public class CloudGenerator : Proto 
{
	public Transform Group;
	public Transform GenerationPoint;

	public float IntervalMin;
	public float IntervalMax;
	
	public float HeightOffMax;
	public float HeightOffMin;

	public float Speed;
	
	public float LeftLimitPoint = -5.0f;
	public float GlobalMultiplierLimit = 0.5f;

	public float ScaleMulMin = 1;
	public float ScaleMulMax = 1;
	
	private bool Running = false;
	private float TimeInterval = 0.0f;
	
	private List<Proto> CloudsList = new List<Proto>();
	private List<Proto> ClearList = new List<Proto>();
	
	
	public override void process () 
	{
		if(Running == false) return;
		
		moveClouds();
		
		// don't use the world multiplier, speed myself
		TimeInterval -= Time.deltaTime * speed();
		
		if(TimeInterval <= 0.0f)
		{
			// set next interval
			TimeInterval = UnityEngine.Random.Range(IntervalMin, IntervalMax);
			
			// add new cloud
			addNewCloud();
		}
	}

	public void run()
	{
		Running = true;
	}
	
	public void reset()
	{
		Running = false;
		TimeInterval = 0.0f;
		
		foreach(Proto c in CloudsList) c.putAway();
		
		CloudsList.Clear();
		ClearList.Clear();
	}


	private void addNewCloud()
	{
		// obtain clouds (use a randomly chosen prefab type)
		
		Proto cloud = GSceneGame.obj.cacheClouds[ UnityEngine.Random.Range(0, GSceneGame.obj.cacheClouds.Length) ].get().GetComponent<Proto>();

		// randomly generate scale
		float scale = UnityEngine.Random.Range(ScaleMulMin, ScaleMulMax);
		
		cloud.transform.position = new Vector3(GenerationPoint.position.x, GenerationPoint.position.y + UnityEngine.Random.Range(HeightOffMin, HeightOffMax), GenerationPoint.position.z);
		cloud.transform.localScale = new Vector3(scale, scale, 1.0f);
		cloud.transform.parent = Group;
		
		CloudsList.Add(cloud);
	}
	
	
	private void moveClouds()
	{
		foreach(Proto c in CloudsList)
		{
			c.transform.position = new Vector3(c.transform.position.x - Time.deltaTime * speed(), c.transform.position.y, c.transform.position.z);
			
			if( c.transform.position.x < LeftLimitPoint )
			{
				// remove out of sight clouds
				c.putAway();
				ClearList.Add(c);
			}
		}
		
		// Deferred removal avoids modifying CloudsList while it is being enumerated.
		foreach(Proto c in ClearList)
		{
			CloudsList.Remove(c);
		}
		ClearList.Clear();
	}
	

	/// <summary>
	/// Effective speed is Speed times max(FlightSpeedMul, GlobalMultiplierLimit); with Speed 2,
	/// limit 0.5 and multiplier 0.2, clouds move at 1 unit per second.
	/// </summary>
	private float speed()
	{
		// if the world speeds to the left faster than this generato's limit, keep it up
		if(GSceneGame.world.FlightSpeedMul > GlobalMultiplierLimit) return Speed * GSceneGame.world.FlightSpeedMul;
		
		// otherwise, clamp the clouds at the limit's speed
		return Speed * GlobalMultiplierLimit;
	}
	
}
