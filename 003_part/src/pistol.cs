/*
 * Fires at the current prisoner only when manager agrees to spend a turn. It tracks a magazine
 * shown as bullet icons and spawns a pooled effect for each shot.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class pistol : MonoBehaviour
{
    [SerializeField] private int maxBullet = 7;
    [SerializeField] private int bulletLeft;
    [SerializeField] private Image[] bullets;
    [SerializeField] private Animator animator;

    public void Shoot()
    {
        if (manager.Instance.ShootCurrentPrisoner())
        {
            // A shot on an empty magazine reloads instead of firing, and the turn has still been
            // spent.
            if (bulletLeft == 0)
            {
                Reload();
            }
            else
            {
                bulletLeft--;
                // Hides every icon, then shows the first bulletLeft of them; for example, going
                // from 7 to 6 leaves icons 0 to 5 visible. bullets needs at least maxBullet
                // entries.
                for (int i = 0; i < maxBullet; i++)
                {
                    bullets[i].gameObject.SetActive(false);
                }
                for (int i = 0; i < bulletLeft; i++)
                {
                    bullets[i].gameObject.SetActive(true);
                }
                animator.Play("shoot");
                SoundManager.Instance.FireGunSound();
                GameObject pooledObject;
                // The integer overload of Range excludes its upper bound, so pool entry 0, 1 or 2
                // is picked.
                int i2 = UnityEngine.Random.Range(0, 3);
                pooledObject = ObjectPooler.SharedInstance.GetPooledObject(i2);
                pooledObject.SetActive(true);
                manager.Instance.KillCurrentPrisoner();
            }
        }
    }

    public void Empty()
    {

    }

    public void Reload()
    {
        animator.Play("empty");
        SoundManager.Instance.ReloadGunSound();
        bulletLeft = maxBullet;
        for (int i = 0; i < bulletLeft; i++)
        {
            bullets[i].gameObject.SetActive(true);
        }

    }


}
