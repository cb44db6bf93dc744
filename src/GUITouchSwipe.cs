/*
 * Turns a single-finger touch into click() or swipe(direction) for subclasses. Frames without
 * exactly one touch are skipped and leave the state unchanged. While the finger moves or rests,
 * movement and time are summed. After TouchTimeThreshold seconds it decides: a touch within
 * TouchDistanceThreshold centimetres of its start clicks at once, and anything else marks a swipe.
 * The swipe is sent on release unless SwipeMaxTime passed first. A touch lifted before the
 * decision is judged at release.
 */
using UnityEngine;

public class GUITouchSwipe : GUIControl
{
    public float TouchTimeThreshold = 0.04f; // seconds
    public float TouchDistanceThreshold = 0.22f; // cm
    public float SwipeMaxTime = 0.5f; // seconds

    public float DefaulResolution = 96; // DPI
    public float DirectionMatchDeviation = 30; // degrees

    private Vector2 TouchLastPosition;
    private Vector2 TouchInitialPosition;
	
	/// <summary>
	/// The sum of per-frame deltas, so it ends as the net movement from the touch's start.
	/// </summary>
	private Vector2 Direction = new Vector2(0,0);
	
    private float Distance;

    private float TimeToStart;
    private float TimeTotal;

    private bool ActionDetermined;
    private bool SwipeStarted;
    /// <summary>
    /// Once this is set, the release does nothing for the current touch.
    /// </summary>
    private bool SwipeCancelled;

    protected override void process()
    {
        processTouchSwipe();
    }

    protected virtual void click() { }

    protected virtual void swipe(GUISwipeDirection direction) { }

    private void processTouchSwipe()
    {
        if (Input.touchCount == 1)
        {
            Touch t = Input.touches[0];

            switch (t.phase)
            {
                case TouchPhase.Began:
                    resetSwipe();
                    TouchInitialPosition = t.position;
                    TouchLastPosition = t.position;
                    break;
                case TouchPhase.Ended:
                case TouchPhase.Canceled:
                    if (SwipeCancelled) break;
                    
                    // The last movement, up to where the touch ended, counts in the direction too.
                    Direction += (t.position - TouchLastPosition);
                    
                    // A decided click already fired while the finger moved, so only a started
                    // swipe acts here.
                    if (ActionDetermined) {
                        if (SwipeStarted) {
                            float angle = com.xform.vectorAngle(Direction);
                            swipe(determineDirection(angle, DirectionMatchDeviation));
                        }
                    } else {
                        float distance = Vector2.Distance(t.position, TouchInitialPosition);
                            
						if (distance < cmpx(TouchDistanceThreshold)) {
							click();
						} else {
                            float angle = com.xform.vectorAngle(Direction);
                            swipe(determineDirection(angle, DirectionMatchDeviation));
						}
                    }
					
                    break;
                case TouchPhase.Moved:
                case TouchPhase.Stationary:
                    Distance += Vector2.Distance(t.position, TouchLastPosition);
					
					Direction += (t.position - TouchLastPosition);
					
                    TimeTotal += Time.smoothDeltaTime;

                    if (!ActionDetermined) {
                        // TimeToStart grows only before the decision, so the check uses earlier
                        // frames' time. At 0.04 s and about 60 fps, the decision comes on the
                        // fourth moving frame.
                        if (TimeToStart >= TouchTimeThreshold) {
                            ActionDetermined = true;
                            
                            float distance = Vector2.Distance(t.position, TouchInitialPosition);
                            
                            if (distance < cmpx(TouchDistanceThreshold)) {
                                click();
                            } else {
                                SwipeStarted = true;
                            }
                        } else {
                            TimeToStart += Time.smoothDeltaTime;
                        }
                    } else {
                        // TimeTotal counts from the first moving frame. Passing SwipeMaxTime
                        // cancels the swipe, but a click already sent stays sent.
                        if (TimeTotal > SwipeMaxTime) {
                            SwipeCancelled = true;
                        }
                    }
					
                    TouchLastPosition = t.position;
                    break;
            }
        }
    }

    void resetSwipe()
    {
        Distance = 0;
		Direction = new Vector2 (0, 0);
        TimeToStart = 0;
        TimeTotal = 0;
        ActionDetermined = false;
        SwipeStarted = false;
        SwipeCancelled = false;
    }

    GUISwipeDirection determineDirection(float swipeAngle, float angleDeviation)
    {
        // With a deviation of 30 the bands are Right up to 30 or from 330, Up 60–120, Left 150–210
        // and Down 240–300, so 45 gives Undefined. Above a deviation of 45 the bands overlap and
        // the earlier test wins.
        if (swipeAngle <= angleDeviation || swipeAngle >= 360f - angleDeviation)
        {
            return GUISwipeDirection.Right;
        } else if (swipeAngle >= 90f - angleDeviation && swipeAngle <= 90f + angleDeviation)
        {
            return GUISwipeDirection.Up;
        } else if (swipeAngle >= 180f - angleDeviation && swipeAngle <= 180f + angleDeviation)
        {
            return GUISwipeDirection.Left;
        } else if (swipeAngle >= 270f - angleDeviation && swipeAngle <= 270f + angleDeviation)
        {
            return GUISwipeDirection.Down;
        }
        return GUISwipeDirection.Undefined;
    }

    float cmpx(float val)
    {
        // Converts centimetres to pixels at dpi/2.54 pixels per cm, using DefaulResolution when
        // Screen.dpi reports 0; 0.22 cm at 96 dpi is about 8.3 px.
        return val * ((Screen.dpi == 0 ? DefaulResolution : Screen.dpi) / 2.54f);
    }

    float pxcm(float val)
    {
        return val / (Screen.dpi == 0 ? DefaulResolution : Screen.dpi) * 2.54f;
    }
}
