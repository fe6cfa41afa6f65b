/*
 * A Unity component whose Spawn_bonbon starts a coroutine that loops forever, pausing four seconds
 * each pass.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Main : MonoBehaviour
{
    public void Go_get()
    {

    }

    public void Spawn_bonbon()
    {
        StartCoroutine(Sp());
        IEnumerator Sp()
        {
            // The loop never exits itself; it ends only when the coroutine is stopped or its
            // object destroyed.
            for(;;)
            {
                yield return new WaitForSeconds(4);
            }
        }
    }
}
