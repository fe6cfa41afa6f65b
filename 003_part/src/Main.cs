/*
 * Spawns copies of a candy at random points over an area, then moves an IK target to fetch each
 * one in spawn order and carry it to a depot. Start finds the scene objects and starts the spawn
 * coroutine. Update then moves the target each frame toward a marker that switches between the
 * current candy and the depot. Candies are looked up again by name, so the "candy" plus index
 * naming must match in both spawning and fetching.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class Main : MonoBehaviour
{
    private GameObject targ;
    private GameObject to_get;
    private Rigidbody candy;
    private GameObject depot;
    private Vector3 depot_pos;
    private bool going_depot;
    private int index_list;
    private int go_get_index;
    private GameObject[] list_bonbons;
    private float speed = 5;
    private int nb_candies = 40;


    private void Start()
    {
        targ = GameObject.Find("ik_target");
        to_get = GameObject.Find("Cube_target");
        candy = GameObject.Find("candy").GetComponent<Rigidbody>();
        depot = GameObject.Find("depot");
        depot_pos = depot.transform.position;
        StartCoroutine(Spill_cubes());

        // StartCoroutine runs the coroutine up to its first yield, so "candy0" already exists
        // here.
        GameObject cube_to_get = GameObject.Find("candy" + go_get_index);
        to_get.transform.position = cube_to_get.transform.position;
    }


    private System.Collections.IEnumerator Spill_cubes()
    {
        while (index_list < nb_candies)
        {
            Spawn_bonbon();
            // At most one candy spawns per frame, so the 40 candies need at least 40 frames.
            yield return new WaitForSeconds(0.01f);
        }
    }


    private void Update()
    {
        if (go_get_index < nb_candies)
            Go_get();
    }


    public void Go_get()
    {
        targ.transform.position = Vector3.MoveTowards(targ.transform.position, to_get.transform.position, speed * Time.deltaTime);

        if (Vector3.Distance(targ.transform.position, to_get.transform.position) < 0.01f)
        {
            GameObject cube_to_destroy = GameObject.Find("candy" + go_get_index);
            // The first arrival turns on the candy's PositionConstraint and moves the marker to
            // the depot. The second arrival, at the depot, destroys the candy and moves on to the
            // next index.
            if (!going_depot)
            {
                going_depot = true;
                cube_to_destroy.GetComponent<UnityEngine.Animations.PositionConstraint>().enabled = true;
                to_get.transform.position = depot_pos;
                return;
            }
            else
            {
                going_depot = false;
                Destroy(cube_to_destroy);
                go_get_index += 1;

                // Once the index reaches nb_candies, no candy has that name, so the lookup is
                // skipped.
                if (go_get_index < nb_candies)
                {
                    GameObject next_cube_to_go_get = GameObject.Find("candy" + go_get_index);
                    to_get.transform.position = next_cube_to_go_get.transform.position;
                }
            }
        }
    }


    public void Spawn_bonbon()
    {
        float x = Random.Range(2.8f, 11.0f);
        float z = Random.Range(9.25f, 14.0f);

        Vector3 pos = new Vector3(x, 4, z);
        Quaternion rotation = candy.transform.rotation;
        Rigidbody inst = Instantiate(candy, pos, rotation);
        // The name "candy" plus index is how Go_get finds this instance later.
        inst.name = "candy" + index_list;
        index_list += 1;
    }
}
