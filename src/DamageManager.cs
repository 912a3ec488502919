using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// An enemy's health. At hp 0 or below, from a hit or set directly, the enemy dies once: it stops,
/// the kill is counted, and the body is removed after removeDelay seconds.
/// </summary>
public class DamageManager : MonoBehaviour
{
    public int hp = 100;
    public float removeDelay = 3f;
    bool dead;

    public void ApplyDamage(int damage, Vector3 force, float distance, int suffix)
    {
        hp -= damage;
    }

    void Update()
    {
        if (hp <= 0 && !dead)
        {
            dead = true;
            BullAnimator bullAnimator = GetComponent<BullAnimator>();
            if (bullAnimator)
            {
                bullAnimator.Death();
            }
            GuiManager.instance.monstersKilled++;
            GuiManager.instance.monster2++;
            if (LevelManager.instance)
            {
                LevelManager.instance.currentLevelKills--;
            }
            if (NewLevelBullGenerator.instance)
            {
                GameManager.instance.waves();
            }
            if (NewLevelBullGenerator1.instance)
            {
                GameManager.instance.wavesArena();
            }
            if (OilDrum.instance)
            {
                OilDrum.instance.EnemyKilledFirst();
            }
            Stop(GetComponent<NavMeshAgent>());
            Stop(GetComponent<NavigationScript>());
            Stop(GetComponent<NavigationScript1>());
            Stop(GetComponent<FollowPath>());
            Destroy(gameObject, removeDelay);
        }
    }

    void Stop(Behaviour behaviour)
    {
        if (behaviour)
        {
            behaviour.enabled = false;
        }
    }
}
