/*
 * Shows the flappy's energy as a row of elements that updateElements rebuilds from scratch; begin,
 * process, show and hide do nothing.
 */
using UnityEngine;

public class EnergyBar : Proto
{
//   Inspector
//---------------------------------------------------
    public EnergyElement EnergyElementPrefab;
//---------------------------------------------------
    public float   IntervalH             = 0.3f;
    private EnergyElement[] Elements;
//---------------------------------------------------

  public override void begin()
  {
  }
    
  public override void process()
  {
  }
  
  public void updateElements()
  {
      if (GSceneGame.obj.flappy == null)
          return;
      
      // Old elements are deleted before rebuilding, so repeated calls don't stack duplicates.
      com.hierarchy.deleteChildren(transform);
      // Builds capacity minus one elements: capacity 5 and energy 3 give four elements at x 0,
      // 0.3, 0.6 and 0.9, with the first two full.
      for (int i = 0; i < GSceneGame.obj.flappy.energyCapacity() - 1; i++)
      {
          EnergyElement e = ((GameObject)Instantiate(EnergyElementPrefab.gameObject)).GetComponent<EnergyElement>();
          e.transform.parent = transform;
          e.transform.localPosition = new Vector3(IntervalH * i, 0, 0);
          e.setFull(i < GSceneGame.obj.flappy.energy() - 1);
      }
  }
    
  public void show()
  {}
  
  public void hide()
  {
  }
  
  void showOver()
  {}
  void hideOver()
  {}
}
