/*
 * flies the dagger at 20 units a second, re-aimed each frame at the center of Target's collider
 * when one is set, and gives 3 damage to the first DamageControl within 0.4 of it, found on the
 * collider itself or through a ChildCollider's Parent, then stops it for good
 */
using UnityEngine;

//the dagger the hero throws, it flies toward its target and hurts the first one it touches
public class ThrowingDager : MonoBehaviour
{
    [HideInInspector]
    public Transform Target;

    private float speed = 20f;
    private bool stop = false;

    void Update()
    {
        if (stop)
        {
            return;
        }

        if (Target != null)
        {
            transform.forward = Target.collider.bounds.center - transform.position;
        }

        transform.position += Time.deltaTime * speed * transform.forward;

        Collider[] colliders = Physics.OverlapSphere(transform.position, 0.4f);

        for (int i = 0; i < colliders.Length; i++)
        {
            DamageControl dm = colliders[i].GetComponent<DamageControl>();

            if (dm == null)
            {
                ChildCollider child = colliders[i].GetComponent<ChildCollider>();
                if (child != null)
                {
                    dm = child.Parent.GetComponent<DamageControl>();
                }
            }

            // the hero's own DamageControl is skipped, so the dagger never hurts the one who threw
            // it
            if (dm != null && dm != Hero.MainHero.damage)
            {
                dm.ApplyDamage(3f, transform.position, transform.forward, DamageTypes.None);
                stop = true;
                return;
            }
        }
    }
}
