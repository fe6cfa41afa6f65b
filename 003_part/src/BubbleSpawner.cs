/*
 * Spawns fish without end from this object's position, one every spawnRate seconds at a random
 * height, each with this spawner's direction and a random color.
 */
using System.Collections;
using UnityEngine;

public class BubbleSpawner : MonoBehaviour
{

    [SerializeField] private FishBehaviour fishScript;
    [SerializeField] private GameObject fishBubble;
    [SerializeField] private float spawnRate;
    [SerializeField] private float spawnRadius;
    [SerializeField] private int directionalValue;

    private Vector3 spawnPoint;

    private void Start()
    {
        StartCoroutine(Spawn());
    }

    IEnumerator Spawn()
    {
        while (true)
        {
            spawnPoint = transform.position;
            // The offset is uniform within plus or minus spawnRadius of the spawner's height.
            spawnPoint.y += Random.Range(-spawnRadius, spawnRadius);
            GameObject fish = Instantiate(fishBubble, spawnPoint, transform.rotation);
            // Both fields are set right after Instantiate, before the new fish's Start runs, so
            // its movement and its bubble's HP use them.
            fish.GetComponent<FishBehaviour>().directionValue = directionalValue;
            fish.GetComponent<FishBehaviour>().FishColor = RandomizeColor();
            yield return new WaitForSeconds(spawnRate);
        }
    }

    ColorType RandomizeColor()
    {
        // The int overload excludes the upper bound and yields 1 to 4.
        switch (Random.Range(1, 5))
        {
            case 1: return ColorType.Red;
            case 2: return ColorType.Blue;
            case 3: return ColorType.Green;
            case 4: return ColorType.Yellow;
            default: return ColorType.Red;
        }
    }
}
