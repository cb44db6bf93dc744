/*
 * Logging helpers that send each message both to the in-game log at GSceneGame.obj.log, tinted by
 * severity, and to the Unity console.
 */
using UnityEngine;

public class Dbg 
{
	public enum LogLineColor : uint 
	{	
		Default 	= 0x000000ff,
		Success 	= 0x008800ff,
		Accent 		= 0x0000ffff,
		Warning 	= 0xff8800ff,
		Error 		= 0x880000ff,
	}

	/// <summary>
	/// col is a raw uint so callers can pass any colour value, while the helpers below cast their
	/// enum member.
	/// </summary>
	public static void log(string text, uint col = (uint)LogLineColor.Default)
	{
		axLog().print(text, col);
		Debug.Log(text);		
	}
	
	public static void logOk(string text)
	{
		Dbg.log(text, (uint)LogLineColor.Success);
	}
	
	public static void logA(string text)
	{
		Dbg.log(text, (uint)LogLineColor.Accent);
	}
	
	public static void logW(string text)
	{
		Dbg.log(text, (uint)LogLineColor.Warning);
	}

	public static void logErr(string text)
	{
		Dbg.log(text, (uint)LogLineColor.Error);
	}
	
	
	/// <summary>
	/// This is looked up on every call, so logging works only once GSceneGame.obj and its log
	/// exist.
	/// </summary>
	public static AxLog axLog() { return GSceneGame.obj.log; }
}
