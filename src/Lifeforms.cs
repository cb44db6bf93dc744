/*
 * Spawns flies and bonus bugs. Each generate call, when both Running and Generating are on, rolls
 * a separate percent chance for each kind from the active difficulty mode. Each hit is
 * instantiated and added to the world, then placed at a random generation point. The horizontal
 * offset is a quarter to three quarters of the obstacle interval, and the vertical offset stays
 * within the height limits. reset stops the run and has the world clear LifeformList.
 */
using System.Collections.Generic;
using UnityEngine;

public class Lifeforms : Proto
{
//   Inspector
//---------------------------------------------------
    public LifeformFly FlyPrefab;
    public LifeformSpeedBug SpeedBug;
    public LifeformMagnetBug MagnetBug;
    public LifeformShieldBug ShieldBug;
    public LifeformSurpriseBug SurpriseBug;
    public Transform[] GenerationPoint;
    public float HeightOffMax;
    public float HeightOffMin;
//---------------------------------------------------
    [HideInInspector]
    public List<WorldElement> LifeformList = new List<WorldElement>();
    /// <summary>
    /// run sets this and reset clears it, so generate does nothing between a reset and the next
    /// run.
    /// </summary>
    private bool Running = false;
    /// <summary>
    /// enableGeneration pauses spawning without stopping the run; run turns it back on, while reset
    /// leaves it unchanged.
    /// </summary>
    private bool Generating = true;

  public void generate()
  {
      if (!Running)
          return;
      if (Generating)
          addNewLifeform();
  }
    
  public void run()
  {
      Running = true;
      Generating = true;
  }
    
    public void reset()
    {
        Running = false;
        GSceneGame.world.clearList(LifeformList);
    }
  
  public void enableGeneration(bool doEnable)
  {
      Generating = doEnable;
  }
    
    public void disappear()
    {
      foreach (Lifeform l in LifeformList)
        l.disappear();
    }
    
    
    //----------------------------------------
    
    
    public void addNewLifeform()
    {
        // Each kind rolls on its own, so one call can spawn anywhere from none to all five.
        tryGenerateBug(FlyPrefab, GSceneGame.activeMode().FlyGen);
        tryGenerateBug(SpeedBug, GSceneGame.activeMode().SpeedBugGen);
        tryGenerateBug(MagnetBug, GSceneGame.activeMode().MagnetBugGen);
        tryGenerateBug(ShieldBug, GSceneGame.activeMode().ShieldBugGen);
        tryGenerateBug(SurpriseBug, GSceneGame.activeMode().SurpriseBugGen);
    }

    void tryGenerateBug(Lifeform prefab, int probability)
    {
        if (com.rand.occursPercent(probability))
        {
            instantiateLifeform(prefab);
        }
    }

    void instantiateLifeform(Lifeform prefab)
    {
        Lifeform lf = ((GameObject)Instantiate(prefab.gameObject)).GetComponent<Lifeform>();
        GSceneGame.world.addElement(lf);
        // The integer overload of Random.Range excludes its upper bound, so the index covers every
        // generation point.
        Transform posMarker = GenerationPoint[Random.Range(0, GenerationPoint.Length)];
        // With an interval of 4, the horizontal shift falls between 1 and 3.
        float shiftH = Random.Range(GSceneGame.world.obstacles.Interval * 0.25f,
                                    GSceneGame.world.obstacles.Interval * 0.75f);
        float shiftY = Random.Range(HeightOffMin, HeightOffMax);
        lf.transform.position = new Vector3(posMarker.position.x + shiftH,
                                            posMarker.position.y + shiftY,
                                            posMarker.position.z);
    }
}
