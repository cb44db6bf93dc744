/*
 * Test harness that resets a counter on start and drives it from the keyboard: Space rolls it to
 * 100, the 1 key rolls it to 123, and 0 rolls it out.
 */
using UnityEngine;

public class SceneEditor : MonoBehaviour 
{
	public Counter counter;
	public CounterDigit TestCounterDigit;

	public int RollTo;

	public CrownFx crownFx;
	public Column column;
	public Column10Fx column10Fx;
	public FlyFx flyFx;

	public ColumnBendy ColumnBendy;


	void Start()
	{
		counter.reset();
	}
	

	//-----------------
	void Update () 
	{
		if(Input.GetKeyUp( KeyCode.Space)) counter.rollTo(100); 
		if(Input.GetKeyUp( KeyCode.Alpha1)) counter.rollTo(123); 
		if(Input.GetKeyUp( KeyCode.Alpha0)) counter.rollOut(); 
	}
	
}
