/*
 * Plays AudioMar sound index audioName once, on the first Update after each time the object is
 * enabled.
 */
using UnityEngine;

public class PlayAudioShot : MonoBehaviour
{
    public int audioName;
    bool timetoaudio;
    private void OnEnable()
    {
        timetoaudio = true;
    }
    void Update()
    {
        if (timetoaudio)
        {
            timetoaudio = false;
            AudioMar.myAudio.PlayOneShotSound(audioName);
        }
    }
}
