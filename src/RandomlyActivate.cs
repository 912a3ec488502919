/*
 * Plays a random clip from zombieSounds on the required AudioSource, looping it when isPlayOnLoop
 * is set. HitSound switches to hitSound with looping off, and calling ActivateRandom later picks a
 * fresh random clip.
 */
using UnityEngine;
[RequireComponent(typeof (AudioSource))]
public class RandomlyActivate : MonoBehaviour {
    public AudioSource zombieAD;

    public AudioClip[] zombieSounds;
    public bool isPlayOnLoop;
    public AudioClip hitSound;
    void Start () {
        zombieAD = GetComponent<AudioSource>();
        if (isPlayOnLoop)
        {
            zombieAD.loop = true;
        }
        ActivateRandom();
    }

    // Update is called once per frame
    void Update () {
	
	}
    public void ActivateRandom()
    {
        // Looping is set again here because HitSound turns it off.
        if (isPlayOnLoop)
        {
            zombieAD.loop = true;
        }
        // The integer Random.Range excludes its upper bound, so any index of zombieSounds can be
        // chosen.
        int randomZombieSoundNo = Random.Range(0, zombieSounds.Length);
        zombieAD.clip = zombieSounds[randomZombieSoundNo];
        zombieAD.Play();

    }
    public void HitSound()
    {
        zombieAD.loop = false;
        zombieAD.clip = hitSound;
        zombieAD.Play();
    }
}
