/*
 * Plays named sound effects through one shared AudioSource. Start maps nine fixed names to
 * soundAudioSourceArray by position, so the array needs at least nine clips in that order. Start
 * then deactivates this GameObject.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Sound : MonoBehaviour
{

    public static Sound Instance;

    public AudioSource musicAudioSource;
    public AudioSource soundAudioSource;
    public AudioClip[] soundAudioSourceArray;

    public Dictionary<string, AudioClip> soundAudioSourceDictionary = new Dictionary<string, AudioClip>();

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        soundAudioSourceDictionary.Add("downButton", soundAudioSourceArray[0]);
        soundAudioSourceDictionary.Add("downMainRun", soundAudioSourceArray[1]);
        soundAudioSourceDictionary.Add("downObstacle", soundAudioSourceArray[2]);
        soundAudioSourceDictionary.Add("downCreateRun", soundAudioSourceArray[3]);
        soundAudioSourceDictionary.Add("runComplete", soundAudioSourceArray[4]);
        soundAudioSourceDictionary.Add("runDelete", soundAudioSourceArray[5]);
        soundAudioSourceDictionary.Add("menuOpen", soundAudioSourceArray[6]);
        soundAudioSourceDictionary.Add("levelComplete", soundAudioSourceArray[7]);
        soundAudioSourceDictionary.Add("shopEnter", soundAudioSourceArray[8]);
        // StartCoroutine fails on an inactive GameObject, so the delayed playSound overload works
        // only after something reactivates this object. The direct overload does not need that.
        gameObject.SetActive(false);
    }
    /// <summary>
    /// A call with only a name resolves to the overload below, because C# prefers the candidate
    /// without an optional parameter, so only calls that pass a wait come here.
    /// </summary>
    public void playSound(string soundName, float wait = 0)
    {
        StartCoroutine(playSoundIEnumerator(soundName, wait));
    }
    IEnumerator playSoundIEnumerator(string soundName, float wait = 0)
    {
        yield return new WaitForSeconds(wait);
        playSound(soundName);
    }
    public void playSound(string soundName)
    {
        if (soundName == "downCreateRun")
        {
            // Source volume also scales any clip still sounding on this source.
            soundAudioSource.volume = 0.6f;
        }
        else
        {
            soundAudioSource.volume = 1f;
        }
        // Unknown names are ignored, although the volume has already been changed above.
        if (soundAudioSourceDictionary.ContainsKey(soundName))
        {
            soundAudioSource.PlayOneShot(soundAudioSourceDictionary[soundName]);
        }
    }

    public void stopSound()
    {
       // Also cuts off every one-shot clip still playing on this source.
       soundAudioSource.Stop();
    }
}
