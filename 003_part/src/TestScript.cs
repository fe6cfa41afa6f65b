/*
 * On start, tweens this object's position to (20, 20) over five seconds.
 */
using DG.Tweening;
using UnityEngine;

public class TestScript : MonoBehaviour
{
    private void Start()
    {
        transform.DOMove(new Vector2(20, 20), 5);
    }
}
