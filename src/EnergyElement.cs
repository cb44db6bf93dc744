/*
 * One energy slot whose renderer material setFull switches between the full and empty materials.
 */
using UnityEngine;

public class EnergyElement : Proto
{
//   Inspector
//---------------------------------------------------
    public Material MaterialFull;
    public Material MaterialEmpty;
//---------------------------------------------------
  
  public override void begin()
    {}
    
  public override void process()
    {}
    
  public void setFull(bool doSet)
  {
      renderer.material = doSet ? MaterialFull : MaterialEmpty;
  }
}
