/*
 * Runs a falling-nail round. It spawns copies of the nails object at random spawn points on a
 * repeating timer and shows a 20-second countdown. Each time the countdown ends, both backgrounds
 * get one random color and later nails fall faster. NailScript lowers lives, and at zero the scene
 * at build index 1 loads.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManagerScript : MonoBehaviour
{
    public float spawnXmin;
    public float spawnXmax;
    public float spawnY;
    public GameObject nails;
	public float spawnRate;
    private float startTime = 20.0f;
    private float currentTimer;
    public int lives = 3;
    public GameObject TextObject;
    public GameObject Background2;
    public GameObject Background;
    public Transform[] spawnPoints;
    private Color pickedColor;

    // Start is called before the first frame update
    void Start()
    {
        // spawnRate is read once here, so changing it later does not change the interval.
        InvokeRepeating("SpawnNails", 0.1f, spawnRate);
        currentTimer = startTime;
    }

    // Update is called once per frame
    void Update()
    {
        // The text shows the value before this frame's decrement.
        TextObject.GetComponent<Text>().text = "" + currentTimer.ToString();
        currentTimer -= Time.deltaTime;
        if(currentTimer <= 0)
        {
            Color c = Random.ColorHSV();
            Background2.GetComponent<SpriteRenderer>().color = c;
            Background.GetComponent<SpriteRenderer>().color = c;
            // This raises gravity on the template that SpawnNails clones, so only nails spawned
            // afterwards fall faster. After 60 seconds the increase is 0.6.
            nails.GetComponent<Rigidbody2D>().gravityScale += 0.2f;
            print(nails.GetComponent<Rigidbody2D>().gravityScale);
            currentTimer = startTime;
        }
    }

    void FixedUpdate()
    {
        if(lives <= 0)
        {
            // Resets the template's raised gravity before leaving the scene.
            nails.GetComponent<Rigidbody2D>().gravityScale = 1;
            SceneManager.LoadScene(1);
        }
    }

	public void SpawnNails()
	{
		// This yields only 0, 1 or 2, so spawnPoints needs at least three entries.
		int randIndex = Random.Range(0, 3);	// (inclusive, exclusive)
		GameObject nail = (GameObject)Instantiate(nails, spawnPoints[randIndex].position, Quaternion.identity);
	}
}
