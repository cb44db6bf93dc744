/*
 * Base for everything World scrolls. Proto's construct(), begin() and process() forward to the
 * virtual element hooks, and World reads Handle, bounds and the speed fields. remove() only sets a
 * flag that World.cleanup() polls, and begin() clears it, so an element that begins again starts
 * unflagged.
 */
using UnityEngine;

public class WorldElement : Proto
{
    // MEMBERS
    public Transform Handle;
    public World.SpeedGroup SpeedGroup;
    public Bounds bounds;
    public float ScrollingSpeed;
    public float StaticSpeedMulThreshold;
    public float StaticSpeed;
    
    private bool Remove = false;

    // CONSTUCTOR / DESTRUCTOR

    // Elemnt constructor
    public virtual void elementConstruct(){

    }
    // Elemnt begin
    public virtual void elementBegin(){

    }
    // Elemnt process
    public virtual void elementProcess()
    {

    }

    // OTHER METHODS

    public Transform handle()
    {
        return Handle;
    }

    public void remove()
    {
        Remove = true;
    }

    public bool removed()
    {
        return Remove;
    }

    public virtual void free(){

    } 

    public override void construct()
    {
        // Without an assigned Handle, the element moves its own transform.
        if(Handle == null) {
            Handle = this.transform;
        }

        elementConstruct();
    }

    public override void begin()
    {
        Remove = false;

        elementBegin();
    }

    public override void process()
    {
        elementProcess();
    }
}
