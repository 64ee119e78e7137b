// Replacement for the FingerGestures library's gesture recognizer components (not the library).
// A recognizer is a component that turns the player's input into gestures of its kind; while it
// is enabled on an active object, each gesture of its kind is sent as a message (OnDrag, OnSwipe,
// OnTap) to the recognizer's own object and to the object the gesture was made on. A script turns
// a kind of gesture off by setting the recognizer's `enabled` to false. The delivery itself is in
// FingerGestures.cs.
using UnityEngine;

public abstract class GestureRecognizer : MonoBehaviour
{
    /// <summary>The message the gestures are sent as.</summary>
    public abstract string EventMessageName { get; }
}

/// <summary>Sends OnDrag(DragGesture).</summary>
public class DragRecognizer : GestureRecognizer
{
    public override string EventMessageName => "OnDrag";
}

/// <summary>Sends OnSwipe(SwipeGesture).</summary>
public class SwipeRecognizer : GestureRecognizer
{
    public override string EventMessageName => "OnSwipe";
}

/// <summary>Sends OnTap(TapGesture).</summary>
public class TapRecognizer : GestureRecognizer
{
    public override string EventMessageName => "OnTap";
}
