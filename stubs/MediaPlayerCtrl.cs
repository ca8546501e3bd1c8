// Stand-in for the Easy Movie Texture video player (a device): nothing is decoded or shown. While
// enabled on an active object it "plays" for `length` seconds of game time: first frame ready at its
// first frame, OnEnd once the length has passed; Stop ends it without OnEnd.
using UnityEngine;

public class MediaPlayerCtrl : MonoBehaviour
{
    public delegate void VideoEnd();
    public delegate void VideoFirstFrameReady();

    public VideoEnd OnEnd;
    public VideoFirstFrameReady OnVideoFirstFrameReady;
    public GameObject[] m_TargetMaterial;
    /// <summary>The video's length in seconds.</summary>
    public float length = 3;

    float played;
    bool firstFrame, stopped;

    void Update()
    {
        if (stopped) return;
        if (!firstFrame)
        {
            firstFrame = true;
            if (OnVideoFirstFrameReady != null) OnVideoFirstFrameReady();
        }
        played += Time.deltaTime;
        if (played >= length)
        {
            stopped = true;
            if (OnEnd != null) OnEnd();
        }
    }

    public void Stop() { stopped = true; }

    public void DeleteVideoTexture() { }
}
