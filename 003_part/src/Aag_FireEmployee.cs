/*
 * FireEmployee starts the Fire coroutine, which waits four seconds and then plays the assigned
 * clip through the shared AudioManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Aag_FireEmployee : Sequence
{
    [SerializeField] AudioClip clip;

    public void FireEmployee()
    {
        // The coroutine is started by its string name, so renaming Fire breaks this call without a
        // compile error.
        StartCoroutine("Fire");
    }

    public IEnumerator Fire()
    {
        yield return new WaitForSeconds(4);
        AudioManager.Instance.PlaySound(clip);
    }


}
