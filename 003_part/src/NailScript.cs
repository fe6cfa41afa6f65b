/*
 * Reacts to a nail's trigger contacts. Touching Player sends it straight up, touching Ground costs
 * one GameManager life and removes the nail, and touching Zeppelin removes it.
 */
using UnityEngine;

public class NailScript : MonoBehaviour
{
    public float upForce;
	// Start is called before the first frame update
	void Start()
    { 
        
    }

	// Update is called once per frame
	void Update()
    {
        
    }

    public void OnTriggerEnter2D(Collider2D collision){
        GameObject player = GameObject.Find("Player");
        Player psc = player.GetComponent<Player>();

        if(collision.gameObject.tag == "Player"){
            // With gravity at zero, the upward velocity stays constant.
            GetComponent<Rigidbody2D>().gravityScale = 0;
            GetComponent<Rigidbody2D>().velocity = new Vector2(0.0f, upForce);
        }

        if(collision.gameObject.tag == "Ground"){
            // Looks the manager up by object name on every ground hit, so the scene object must be
            // named GameManager.
            GameObject gameController = GameObject.Find("GameManager");
            GameManagerScript gameManager = gameController.GetComponent<GameManagerScript>();
            gameManager.lives--;
            Destroy(this.gameObject);
        }

        if(collision.gameObject.tag == "Zeppelin"){
            Destroy(this.gameObject);
        }
    }
}
