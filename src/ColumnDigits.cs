/*
 * Shows one number on both digit-bearing halves of a column.
 */
using UnityEngine;

public class ColumnDigits: Column
{
	public ColumnDigitsHalf TopDigits;
	public ColumnDigitsHalf BottomDigits;
	
	public void setNumber( int number )
	{
		TopDigits.setNumber( number );
		BottomDigits.setNumber( number );
	}
}
