/*
 * Registry that owns one instance of each booster. initialize must be called before use: it adds
 * the boosters to the list in a fixed order and lets each one initialize itself, with surprise
 * last, after the boosters it draws from. update ticks every registered booster in that order.
 * running reports whether any booster, or any of a given set, is active, and stop stops them all.
 */
using UnityEngine;
using System.Collections.Generic;

public class Boosters
{
	public BoosterSpeedUp speedUp = new BoosterSpeedUp();
	public BoosterMagnet magnet = new BoosterMagnet();
    public BoosterRepellant repellant = new BoosterRepellant();
    public BoosterShield shield = new BoosterShield();
    public BoosterSurprise surprise = new BoosterSurprise();

    private List<Booster> BoostersList = new List<Booster>();

    public Boosters()
    {
    }

    public void initialize()
    {
        registerBooster(speedUp);
        registerBooster(magnet);
        registerBooster(repellant);
        registerBooster(shield);
        registerBooster(surprise);

        Debug.Log(BoostersList.Count + " booster(s) registered");
    }

    public void update()
	{
        foreach (Booster booster in BoostersList)
        {
            booster.update();
        }
	}

	public bool running() 
	{
        foreach (Booster booster in BoostersList)
		{
			if (booster.isActive())
				return true;
		}
		
		return false;
	}

	public bool running(Booster[] boosters) 
	{
		// A null set, as returned by boosters with no incompatibilities, counts as not running.
		if (boosters != null)
		{
            foreach (Booster booster in boosters)
			{
				if (booster.isActive())
					return true;
			}
		}
		
		return false;
	}    

	public void stop() 
	{
        foreach (Booster booster in BoostersList)
		{
			booster.stop();
		}
	}	    

    public void updateStates()
    {
        GSceneGame.obj.hud.boosterPanel.updateControls();
    }

    private void registerBooster(Booster booster)
    {
        BoostersList.Add(booster);
        booster.initialize();
    }
}
