/*
 * Keeps a sprite placed relative to the main camera's visible area as the camera or screen
 * changes. Start measures the object's initial offset from the camera and turns it into a fixed
 * screen distance from the chosen edge, or into a fraction of the half-size for centre anchoring.
 * Update rebuilds the world position from that data every frame. The object anchor picks whether
 * the sprite's edge or its centre keeps that distance.
 */
using UnityEngine;

public class GUIAnchorSimple : MonoBehaviour 
{
	public UIAlignHorizontal ScreenAnchorH = UIAlignHorizontal.Center;
	public UIAlignVertical   ScreenAnchorV = UIAlignVertical.Center;

	public UIAlignHorizontal ObjectAnchorH = UIAlignHorizontal.Center;
	public UIAlignVertical   ObjectAnchorV = UIAlignVertical.Center;

	private Vector3 PositionInitial;
	private float ScreenWorldHW = 0;
	private float ScreenWorldHH = 0;
	private float PositionInitialRelX = 0;
	private float PositionInitialRelY = 0;
	
	private float PPWU  = 0;
	private float OffYPixels = 0;
	private float OffXPixels = 0;
	
	// Use this for initialization
	void Start () 
	{
		PositionInitial = transform.position;

		// Must run before the offsets below, which divide by or scale with these values.
		updateScreenSizeData ();
		
		//смещение в мировых единицах от центра экрана
		float rel_x = PositionInitial.x - Camera.main.transform.position.x;
		float rel_y = PositionInitial.y - Camera.main.transform.position.y;

		//смещение от краёв спрайта до его центра
		float off_x = 0;
		float off_y = 0;
		switch (ObjectAnchorH)
		{
			case UIAlignHorizontal.Left	  : { off_x = renderer.bounds.extents.x; break; }
			case UIAlignHorizontal.Right  : { off_x = -renderer.bounds.extents.x; break; }
			default 					  : { break; }
		}
		switch (ObjectAnchorV)
		{
			case UIAlignVertical.Bottom	  : { off_y = renderer.bounds.extents.y; break; }
			case UIAlignVertical.Top	  : { off_y = -renderer.bounds.extents.y; break; }
			default 					  : { break; }
		}
		//якорь от краёв экрана
		switch (ScreenAnchorH)
		{
			// Distance from the screen's left edge to the reference point, scaled by PPWU.
			// Example: orthographicSize 5, aspect 1.6 and height 800 give half-width 8 and PPWU
			// 160. A centre-anchored object at rel_x -6 then stores (-6+8)*160 = 320.
			case UIAlignHorizontal.Left	: { OffXPixels = (rel_x - (-ScreenWorldHW) - off_x)*PPWU; break; }
			case UIAlignHorizontal.Right: { OffXPixels = (ScreenWorldHW - rel_x + off_x)*PPWU; break; }
			case UIAlignHorizontal.Center:{ PositionInitialRelX = rel_x/ScreenWorldHW; break; }
		}
		switch (ScreenAnchorV)
		{
			case UIAlignVertical.Top	: { OffYPixels = (ScreenWorldHH - rel_y + off_y)*PPWU; break; }
			case UIAlignVertical.Bottom	: { OffYPixels = (rel_y - (-ScreenWorldHH) - off_y)*PPWU; break; }
			case UIAlignVertical.Center	: { PositionInitialRelY = rel_y/ScreenWorldHH; break; }
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		updateScreenSizeData ();

		//смещение от краёв спрайта до его центра
		float off_x = 0;
		float off_y = 0;
		switch (ObjectAnchorH)
		{
			case UIAlignHorizontal.Left	  : { off_x = renderer.bounds.extents.x; break; }
			case UIAlignHorizontal.Right  : { off_x = -renderer.bounds.extents.x; break; }
			default 					  : { break; }
		}
		switch (ObjectAnchorV)
		{
			case UIAlignVertical.Bottom	  : { off_y = renderer.bounds.extents.y; break; }
			case UIAlignVertical.Top	  : { off_y = -renderer.bounds.extents.y; break; }
			default 					  : { break; }
		}

		//позиция от центра экрана
		float x = 0, y = 0;
		switch (ScreenAnchorH)
		{
			// Dividing by the current PPWU keeps the on-screen distance. If orthographicSize grows
			// from 5 to 10 at the same height, PPWU is 80, so 320 becomes 4 world units, still a
			// fifth of the visible height.
			case UIAlignHorizontal.Left		: { x = -ScreenWorldHW + OffXPixels/PPWU + off_x; break; }
			case UIAlignHorizontal.Right	: { x = ScreenWorldHW  - OffXPixels/PPWU + off_x; break; }
			// Centre anchoring scales with the visible half-width instead of keeping a fixed
			// distance.
			case UIAlignHorizontal.Center	: { x = (PositionInitialRelX*ScreenWorldHW); break; }
		}
		switch (ScreenAnchorV)
		{
			case UIAlignVertical.Top	: { y = ScreenWorldHH - OffYPixels/PPWU + off_y; break; }
			case UIAlignVertical.Bottom	: { y = -ScreenWorldHH + OffYPixels/PPWU + off_y; break; }
			case UIAlignVertical.Center	: { y = (PositionInitialRelY*ScreenWorldHH); break; }
		}
		
		// Only x and y follow the camera; z stays as it is.
		transform.position = new Vector3(Camera.main.transform.position.x + x, Camera.main.transform.position.y + y, transform.position.z);
	}
	
	private void updateScreenSizeData()
	{
		ScreenWorldHW = Camera.main.orthographicSize * Camera.main.aspect;
		ScreenWorldHH = Camera.main.orthographicSize;
		PPWU	= Screen.height /  Camera.main.orthographicSize;
	}
}
