/*
 * Lays out the tag's renderers in a row centred on this object's x. The layout runs on begin and
 * again whenever the flight number text changes.
 */
using UnityEngine;

public class FlightOverTag : Proto
{
//   Inspector
//---------------------------------------------------
  public Renderer[] Renderers;
    public TextMesh FlightNumber;
//---------------------------------------------------

  public override void begin()
  {
        stackAndCenter();
    }
  
  public override void process()
  {
    }
    
    public void setNumber(int n)
    {
        FlightNumber.text = "" + n;
        // The layout is redone after the text changes so that the new number's width is used.
        stackAndCenter();
    }
    
    /// <summary>
    /// Places each renderer's centre half its width past the running left edge. For widths 2 and 4
    /// around x 10, the total of 6 gives a start of 7 and centres at 8 and 11.
    /// </summary>
    void stackAndCenter()
    {
        float totalWidth = 0;
        foreach (Renderer r in Renderers)
            totalWidth += r.bounds.size.x;
        
        float last = transform.position.x - totalWidth / 2;
        foreach (Renderer r in Renderers)
        {
            r.transform.position = new Vector3(last +
                    r.bounds.extents.x,
                    r.transform.position.y,
                    r.transform.position.z);
            last += r.bounds.size.x;
        }
    }
}
