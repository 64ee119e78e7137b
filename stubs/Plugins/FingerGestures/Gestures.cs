// Replacement for the FingerGestures library's gesture types (not the library): DragGesture,
// SwipeGesture, TapGesture and their phase, with only the members the game scripts read or that
// a handler needs to tell where and on what the gesture happened. The gestures are built by
// FingerGestures.Drag/Swipe/Tap (FingerGestures.cs) from the player's commands.
using UnityEngine;

/// <summary>What every gesture carries: where it began and is now (screen pixels), the object it
/// was made on (Selection) and the recognizer that delivered it.</summary>
public abstract class Gesture
{
    public Vector2 StartPosition;
    public Vector2 Position;
    public GameObject Selection;
    public GestureRecognizer Recognizer;
}

/// <summary>The stage of a gesture that lasts over several messages.</summary>
public enum ContinuousGesturePhase { None, Started, Updated, Ended }

public abstract class ContinuousGesture : Gesture
{
    public ContinuousGesturePhase Phase;
}

/// <summary>A drag: OnDrag is sent three times, Started (DeltaMove zero), Updated (DeltaMove the
/// whole move) and Ended (DeltaMove zero), so summing DeltaMove over the messages gives the move.</summary>
public class DragGesture : ContinuousGesture
{
    /// <summary>The move since the previous OnDrag of this drag, in screen pixels.</summary>
    public Vector2 DeltaMove;
    /// <summary>The move since the drag started, in screen pixels.</summary>
    public Vector2 TotalMove;
}

/// <summary>A finished swipe: its move in screen pixels, its main direction and its speed.</summary>
public class SwipeGesture : Gesture
{
    public Vector2 Move;
    public FingerGestures.SwipeDirection Direction;
    /// <summary>Pixels per second.</summary>
    public float Velocity;
    /// <summary>Seconds from touch to release.</summary>
    public float Duration;
}

/// <summary>A short touch on one spot.</summary>
public class TapGesture : Gesture
{
}
