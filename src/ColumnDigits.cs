using UnityEngine;

public class ColumnDigits: Column
{
	public ColumnDigitsHalf TopDigits;
	public ColumnDigitsHalf BottomDigits;
	
	public void setNumber( int number )
	{
		// The argument is ignored, and the column's id is shown instead.
		TopDigits.setNumber( id() );
		BottomDigits.setNumber( id() );
	}
}
