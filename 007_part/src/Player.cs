using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public partial class Player : MonoBehaviour

{
    //el rb, sprites y stats de forma que se puedan modificar en vez de poner el grafico
    public Rigidbody2D rb2d;
    public float speedHuman;
    public float speedZombie;
    public float jump;
    public Detector deter;
    public SpriteRenderer look;
    public Animator anim;

    public BarraTiempoZombie _barraTiempoZombie;

    public AudioSource _audioSourceHumano;
    public AudioSource _audioSourceZombie;


    //Metodo que recorre nuestro script llamado Zombie
    public void Changing()
    {
        // Needs the detector flag, LeftShift this frame and the bar's charge; it enables the first
        // Zombie found in the scene, which may not be on this object.
        if (deter != null && deter.dosto == true && Input.GetKeyDown(KeyCode.LeftShift) && _barraTiempoZombie.existeCarga())
        {
            FindObjectOfType<Zombie>().gameObject.GetComponent<Zombie>().enabled = true;

            serZombie();
        }

        // Only when the block above did not run, so the press that turned the player zombie does
        // not also reach serHumano.
        else if (deter != null && Input.GetKeyDown(KeyCode.LeftShift) && this.gameObject.GetComponent<Zombie>().enabled == true)
        {
            serHumano();
        }
    }

    //metodo que te vuelve zombie
    public void serZombie()
    {
        // Disabling this component stops its own frame updates; only serHumano turns it back on.
        this.gameObject.GetComponent<Player>().enabled = false;

        if (this.GetComponent<Zombie>().enabled == true)
        {          
            _audioSourceZombie.Play();
            _audioSourceHumano.Pause();
            _barraTiempoZombie.volverZombie();
        }
    }

    //metodo que te vuelve humano
    public void serHumano()
    {
        if (this.gameObject.GetComponent<Zombie>().enabled == true)
        {
            _audioSourceHumano.Play();
            _audioSourceZombie.Pause();
            _barraTiempoZombie.volverHumano();
        }
        this.gameObject.GetComponent<Zombie>().enabled = false;
        this.gameObject.GetComponent<Player>().enabled = true;
    }
}
