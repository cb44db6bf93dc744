/*
 * Extends a column with a reference to a centre section object.
 */
using UnityEngine;

public class ColumnFork: Column
{
	public GameObject CenterSection;
}
