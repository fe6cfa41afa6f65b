/*
 * Plays the blood animation when the object first wakes, and hides the object again when Dead is
 * called.
 */
using UnityEngine;

public class bloodEffect : MonoBehaviour
{
    [SerializeField]
    private Animator ani;

    private void Awake()
    {
        ani.Play("blood");
    }

    public void Dead()
    {
        this.gameObject.SetActive(false);
    }
}
