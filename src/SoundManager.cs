/*
 * Publishes the scene's sound and button audio sources through instance, set when it wakes.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager instance;
    public AudioSource SoundAudioSource;
    public AudioSource ButtonAudioSource;

    void Awake()
    {
        instance = this;
    }
}
