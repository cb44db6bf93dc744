/*
 * Shows an integer as text on one column half.
 */
using UnityEngine;

public class ColumnDigitsHalf: ColumnHalf
{
	public TextMesh Digits;
	
	public void setNumber( int number )
	{
		Digits.text = string.Empty + number;
	}
}
