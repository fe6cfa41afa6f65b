/*
 * Plays the AudioSource's starting clip once. After a wait equal to that clip's length, it
 * switches to musicaLoop and loops it.
 */
using UnityEngine;
using System.Collections;
public class Musica : MonoBehaviour
{
    private AudioSource fuenteSonido;
    public AudioClip musicaLoop;
    void Awake()
    {
        fuenteSonido = GetComponent<AudioSource>();
        StartCoroutine(cambiarAloopEnXSegundos(fuenteSonido.clip.length));
    }

    IEnumerator cambiarAloopEnXSegundos(float segundos)
    {
        yield return new WaitForSeconds(segundos);
        fuenteSonido.clip = musicaLoop;
        fuenteSonido.loop = true;
        fuenteSonido.Play();
    }
}
