/*
 * Base class for a consumable power-up with a stock count and an active flag. run spends one unit
 * and calls activate only if the booster is idle, in stock, and none of its incompatible boosters
 * is running. update then calls process each frame until it returns false. stop only calls
 * deactivate; Active clears on the next update, once process reports the end.
 */
using UnityEngine;

public class Booster
{
	private bool Active = false;
	private int Amount = 0;

    public Booster()
    {
    }

	// Implement Public Interface

	public virtual string name() { return "{Booster}"; } // Name debug output message

	public virtual int price() { return 1; } // Price

    public virtual void initialize()
    {
    }

	public void run() // Activate
	{
		if (!Active)
		{
			if (Amount > 0)
			{
				if (!GSceneGame.boosters.running(incompatible()))
				{
					Debug.Log ("* activating: " + this);

					add(-1);
					
					if (activate())
                        Active = true;
					else
						Debug.LogWarning("Booster " + this + " cancelled the activation");
				}
				else
				{
					Debug.Log ("One of the incompatible boosters is running");
				}
			}
			else
			{
				Debug.LogWarning("Not enough boosters");
			}
		}
		else
            Debug.Log("Booster '" + this + "' is already active!");
	}

	public void stop() // Deactivate
	{
		if (Active)
		{
			Debug.Log ("* Stopping " + this);
			deactivate();
		}
	}

	public void update()
	{
		if (Active)
			if (!process())
				Active = false;
	}

	public bool isActive()
	{
		return Active;
	}

	/// <summary>
	/// Every change to the stock, positive or negative, refreshes the HUD through the shared
	/// boosters registry.
	/// </summary>
	public void add(int amount)
	{
		Amount += amount;

		GSceneGame.boosters.updateStates();
	}

	public void set(int amount)
	{
        this.Amount = amount;

        GSceneGame.boosters.updateStates();
	}

    public int amount()
    {
        return Amount;
    }

	/// <summary>
	/// null means there are no incompatible boosters, and Boosters.running treats null as none
	/// running.
	/// </summary>
	public virtual Booster[] incompatible()
	{
		return null;
	}

	// Protected

	protected virtual bool activate() { return true; } // Return false to cancel activation (make sure amount is restored to previous value)
	protected virtual void deactivate() {}
	protected virtual bool process() { return false; }
}
