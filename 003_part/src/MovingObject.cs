/*
 * Moves a rigidbody along a list of waypoints, stepping toward the current goal each frame and
 * pausing at each one. GetNextGoal picks the next index, either wrapping around or reversing at
 * the ends. The path needs at least one point. The direction stays fixed for each leg, taken from
 * the position where the leg starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MovingObject : MonoBehaviour
{
    public bool isOn;
    public float movementSpeed;
    public List<Vector2> movementPath;
    public bool loops;
    public float waitAtGoalDuration;

    private int goalIndex;
    private Vector2 currentDirection;
    private int indexIncrement;
    private Rigidbody2D rb2d;

    private void Start()
    {
        rb2d = GetComponent<Rigidbody2D>();
        goalIndex = 0;
        indexIncrement = 1;
        currentDirection = (new Vector3(movementPath[goalIndex].x, movementPath[goalIndex].y) - this.transform.position).normalized;
        // Start sets isOn to true, whatever the inspector held.
        isOn = true;
        StartCoroutine(MovementCoroutine());
    }

    private void GetNextGoal()
    {
        if (loops)
        {
            if (goalIndex >= movementPath.Count - 1)
            {
                // -1 plus the increment of 1 below gives index 0, so a path 0,1,2 repeats as
                // 0,1,2,0.
                goalIndex = -1;
            }
        }
        // Caps of the loop
        else 
        {
            // If last point
            if (goalIndex == movementPath.Count - 1)
            {
                // Ping-pong order: three points are visited 0,1,2,1,0,1 and so on.
                indexIncrement = -1;
            }
            // If first index
            else if (goalIndex == 0)
            {
                indexIncrement = 1;
            }
        }
        goalIndex += indexIncrement;
        currentDirection = (new Vector3(movementPath[goalIndex].x, movementPath[goalIndex].y) - this.transform.position).normalized;
    }

    private IEnumerator MovementCoroutine()
    {
        while (true)
        {
            // While off, checks again once per second.
            if (!isOn)
            {
                yield return new WaitForSeconds(1f);
                continue;
            }

            float distToGoal = Vector2.Distance(transform.position, movementPath[goalIndex]);

            // Exact zero is reached because the step below snaps onto the goal rather than passing
            // it.
            if (distToGoal == 0)
            {
                GetNextGoal();

                yield return new WaitForSeconds(waitAtGoalDuration);
                continue;
            }

            Vector2 moveByVecor = currentDirection * movementSpeed * Time.deltaTime;
            Vector2 position;
            if (moveByVecor.magnitude > distToGoal)
            {
                position = movementPath[goalIndex];
            }
            else
            {
                position = new Vector2(this.transform.position.x, transform.position.y) + moveByVecor;
            }

            rb2d.MovePosition(position);

            yield return null;
        }

    }
}
