/*
 * Unlocks one startup bonus per consecutive day of play, walking GSceneGame.obj.startupBonuses in
 * order. Once every item is unlocked and claimed, the whole table is reset.
 */
using UnityEngine;
using System;

public class StartupBonusTable
{
	private bool NewItemUnlocked = false;

	public StartupBonusTable(){}

	public void unlockItems()
	{
		// Only a last play exactly one calendar day before today counts; time of day is ignored,
		// and a gap of two days unlocks nothing.
		if (dateWasDayBefore (App.lastPlayedTime ()))
		{
			Dbg.logOk ("Last time played yesterday (" + App.lastPlayedTime() + "). Unlocking items.");
			
			StartupBonusItem unlock_item = getFirstLocked();			
			StartupBonusItem unclaimed_item = getFirstUnclaimed();
			
			if (unlock_item == null && unclaimed_item == null)
			{
				Dbg.logW("Table must be reset [improbable]");
				
				reset();
			}
			else
			if (unlock_item != null)
			{
				unlock_item.unlock();
				// Stays set until clearNewItemUnlockedFlag.
				NewItemUnlocked = true;				
			}
			else			
				Dbg.log ("No more startup items to unlock.");						
		}
		else
		{
			Dbg.log ("Last time played " + App.lastPlayedTime() + ". Today is " + DateTime.Now.Date );
			Dbg.log ("Non-sequential play. No startup bonuses unlocked.");
		}
		
		// Runs on every path, so a second call on the same day sees today rather than yesterday
		// and unlocks nothing more.
		App.updateLastPlayedTime ();		
	}

	public bool newItemUnlocked()
	{
		return NewItemUnlocked;
	}
	
	public void clearNewItemUnlockedFlag()
	{
		NewItemUnlocked = false;
	}
	
	public StartupBonusItem getFirstUnclaimed()
	{
		foreach (StartupBonusItem item in GSceneGame.obj.startupBonuses)
		{
			if (!item.claimed())
				return item;
		}
		
		return null;
	}

	public StartupBonusItem getFirstLocked()
	{
		foreach (StartupBonusItem item in GSceneGame.obj.startupBonuses)
		{
			if (item.locked())
				return item;
		}
		
		return null;
	}

	public void reset()
	{
		foreach (StartupBonusItem item in GSceneGame.obj.startupBonuses)
		{
			item.reset ();
		}
	}

	private bool dateWasDayBefore(DateTime last)
	{
		return last.Date.CompareTo (DateTime.Now.Date.AddDays (-1)) == 0;
	}
}
