// Stand-in for the FingerGestures input plug-in: the event types its detectors send as messages, and
// its components as plain placeholders. The host turns its touches into these messages and sends them
// to every active object (Engine.SendMessageToAll), disabled scripts included.
using UnityEngine;

public enum FingerMotionPhase { None, Started, Updated, Ended }

public enum ContinuousGesturePhase { None, Started, Updated, Ended }

public class FingerDownEvent { }

public class FingerUpEvent { }

public class FingerMotionEvent
{
    public FingerMotionPhase Phase { get; set; }
}

public class TwistGesture
{
    public ContinuousGesturePhase Phase { get; set; }
    /// <summary>Degrees turned since the last update.</summary>
    public float DeltaRotation { get; set; }
}

public class FingerDownDetector : MonoBehaviour { }

public class FingerUpDetector : MonoBehaviour { }

public class TBOrbit : MonoBehaviour { }
