/*
 * Plays this object's audio while enabled and stops it when disabled.
 */
using UnityEngine;

public class AudioLoop : MonoBehaviour
{
    public void OnEnable()
    {
        audio.Play();
    }
    public void OnDisable()
    {
        audio.Stop();
    }
}
