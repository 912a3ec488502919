/*
 * Applies head-shot damage when a bullet hits this capsule while the creature is alive. It shows a
 * head-shot message, scales the bullet's damage, passes it with force, distance and suffix to the
 * root's damage manager, and plays audio. One second later it switches the collider off if the
 * creature has died.
 */
using UnityEngine;
[RequireComponent(typeof(CapsuleCollider))]
public class Hit_Head1 : AS_BulletHiter
{

    public DamageManager damageManage;

    public BullAnimator1 CrocAnim;
	public int Suffix = 2;
	public float DamageMult= 3f;

    void Start()
    {
        if (damageManage == null)
        {
            // Both references are read from the root only when no damage manager was assigned
            // beforehand.
            damageManage = RootObject.GetComponent<DamageManager>();
            CrocAnim = RootObject.GetComponent<BullAnimator1>();
        }
    }

    public override void OnHit(RaycastHit hit, AS_Bullet bullet)
    {
		Debug.LogError("Head Shot");
		if(!CrocAnim.isDead){
			GuiManager.instance.ShowHeadShot();
			Invoke("DisableCapsuleCollider",1);
			float Distance = Vector3.Distance(bullet.pointShoot, hit.point);

			if(damageManage)
			{
                // The cast truncates the scaled damage, so a bullet damage of 10 with DamageMult 3
                // gives 30.
                int Damage = (int) (bullet.Damage*DamageMult);
				damageManage.ApplyDamage(Damage, bullet.transform.forward * bullet.HitForce, Distance, Suffix);
			}


			//Play particles and sounds
			AddAudio(hit.point);

			base.OnHit(hit, bullet);

		}
        
    }
	public void DisableCapsuleCollider(){
		CapsuleCollider col = GetComponent<CapsuleCollider>();
		if(GetComponentInParent<BullAnimator1>().isDead)
		{
			col.enabled = false;
		}else
		{
			col.enabled = true;
		}

	}
}
