/*
 * Holds one global switch that both dialog classes check before handling Escape.
 */
using UnityEngine;

public class GUICom
{
	private static bool EscapeEnabled = true;
	
	public static void enableEscape(bool doEnable)
	{		
		EscapeEnabled = doEnable;
	}
	
	public static bool escapeEnabled()
	{		
		return EscapeEnabled;
	}
	
}
