/*
 * Spawns pooled city backdrops at a generation point after random intervals and scrolls them left
 * each frame, returning each one to its pool once it passes LeftLimitPoint. run starts it, and
 * reset stops it and puts every live city away. The countdown and the movement both scale by Speed
 * and the world's FlightSpeedMul, so an interval is really a spacing in world units.
 */
using UnityEngine;
using System.Collections.Generic;

public class CityGenerator : Proto 
{
	public Transform Group;
	public Transform GenerationPoint;
	
	public GameObject[] CityPrefabs;

	public float IntervalMin;
	public float IntervalMax;
	
	public float HeightOffMax;
	public float HeightOffMin;

	public float Speed;
	
	public float LeftLimitPoint = -5.0f;

	public float ScaleMulMin = 1;
	public float ScaleMulMax = 1;
	
	private bool Running = false;
	private float TimeInterval = 0.0f;
	
	private List<Proto> CitiesList = new List<Proto>();
	private List<Proto> ClearList = new List<Proto>();
	
	
	public override void process () 
	{
		if(Running == false) return;
		
		moveCities();
		
		// With Speed 2 and FlightSpeedMul 1.5, each second takes 3 off the countdown and moves
		// cities 3 units, so an interval of 6 spaces cities 6 units apart at any speed.
		TimeInterval -= Time.deltaTime * Speed * GSceneGame.world.FlightSpeedMul;
		
		// The countdown starts at zero, so the first process after run spawns a city at once.
		if(TimeInterval <= 0.0f)
		{
			// set next interval
			TimeInterval = UnityEngine.Random.Range(IntervalMin, IntervalMax);
			
			// add new city
			addNewCity();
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
		
		foreach(Proto c in CitiesList) c.putAway();

		CitiesList.Clear();
		ClearList.Clear();
	}


	private void addNewCity()
	{

		Proto city = GSceneGame.obj.cacheCities.get().GetComponent<Proto>();

		// randomly generate scale
		float scale = UnityEngine.Random.Range(ScaleMulMin, ScaleMulMax);
		
		// Only the height is jittered, by HeightOffMin to HeightOffMax; x and z come straight from
		// the generation point.
		city.transform.position = new Vector3(GenerationPoint.position.x, GenerationPoint.position.y + UnityEngine.Random.Range(HeightOffMin, HeightOffMax), GenerationPoint.position.z);
		city.transform.localScale = new Vector3(scale, scale, 1.0f);
		city.transform.parent = Group;
		
		CitiesList.Add(city);
	}
	
	
	private void moveCities()
	{
		foreach(Proto c in CitiesList)
		{
			c.transform.position = new Vector3(c.transform.position.x - Time.deltaTime * Speed * GSceneGame.world.FlightSpeedMul, c.transform.position.y, c.transform.position.z);
			
			// Off-screen cities are collected in ClearList and removed after the loop, because
			// removing from CitiesList inside its own foreach would throw.
			if( c.transform.position.x < LeftLimitPoint )
			{
				c.putAway();
				ClearList.Add(c);
			}
		}
		
		foreach(Proto c in ClearList)
		{
			CitiesList.Remove(c);
		}
		ClearList.Clear();
	}	
}
