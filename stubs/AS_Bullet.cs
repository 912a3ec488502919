// Stand-in for the bullet kit that Hit_Head1 derives from: a bullet's data, and a hitter whose
// base OnHit spawns its hit effect at the hit point and whose AddAudio plays its hit sound.
using UnityEngine;

public class AS_Bullet : MonoBehaviour
{
    public Vector3 pointShoot;
    public float Damage;
    public float HitForce;
}

public class AS_BulletHiter : MonoBehaviour
{
    public GameObject RootObject;
    public GameObject HitEffect;
    public AudioClip HitSound;

    public virtual void OnHit(RaycastHit hit, AS_Bullet bullet)
    {
        if (HitEffect) Instantiate(HitEffect, hit.point, Quaternion.identity, null);
    }

    public void AddAudio(Vector3 point)
    {
        AudioSource source = GetComponent<AudioSource>();
        if (source && HitSound)
        {
            source.clip = HitSound;
            source.Play();
        }
    }
}
