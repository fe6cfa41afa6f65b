/*
 * Scrolls a set of sprite tiles endlessly in one of four directions. Each frame, every tile moves
 * by Speed times deltaTime along Dir. A tile that has fully left the camera view on the trailing
 * side is moved to abut the farthest tile on the leading side, so the tiles recycle.
 */
using System.Collections.Generic;
using UnityEngine;
public enum Direction
{
    Up=0,
    Down=1,
    Left=2,
    Right=3,
};
public class ScrollingBackground : MonoBehaviour {
    /// <summary>
    /// World-space view size, measured once in Awake. Later zoom or aspect changes are not picked
    /// up.
    /// </summary>
    private float heightCamera;
    private float widthCamera;
    private Vector3 PositionCam;
    public float Speed = 1f;
    public List<SpriteRenderer> sprites = new List<SpriteRenderer>();
    public Direction Dir = Direction.Right;
    Camera cam;
    void Awake () {
        cam = Camera.main;
        // With orthographicSize 5 and a 16:9 aspect, the height is 10 and the width is about
        // 17.78.
        heightCamera = 2f * cam.orthographicSize;
        widthCamera = heightCamera * cam.aspect;
    }
    void Update () {
        foreach(SpriteRenderer sprite in sprites)
        {
            if(Dir==Direction.Left)
            {
                // True once the tile's right edge is left of the view's left edge.
                if (sprite.transform.position.x + sprite.bounds.size.x / 2 < cam.transform.position.x - (widthCamera / 2))
                {
                    // Finds the rightmost tile. The checked tile itself cannot win, because it is
                    // offscreen left.
                    SpriteRenderer t = sprites[0];
                    foreach (SpriteRenderer s in sprites)
                    {
                        if (s.transform.position.x > t.transform.position.x)
                            t = s;
                    }
                    // Places the tile so its left edge touches t's right edge. For example, if t
                    // is at x=10 and both tiles are 20 wide, the new centre is 10+10+10=30. The y
                    // value is copied from t.
                    sprite.transform.position = new Vector2(t.transform.position.x + t.bounds.size.x / 2 + sprite.bounds.size.x / 2, t.transform.position.y);
                }
            }
            else if(Dir==Direction.Right)
            {
                // Mirror of the Left case: the tile has passed the view's right edge and goes
                // before the leftmost tile.
                if (sprite.transform.position.x - sprite.bounds.size.x / 2 > cam.transform.position.x + (widthCamera / 2))
                {
                    SpriteRenderer t = sprites[0];
                    foreach (SpriteRenderer s in sprites)
                    {
                        if (s.transform.position.x < t.transform.position.x)
                            t = s;
                    }
                    sprite.transform.position = new Vector2(t.transform.position.x - t.bounds.size.x / 2 - sprite.bounds.size.x / 2, t.transform.position.y);
                }
            }
            else if (Dir == Direction.Down)
            {
                // A tile below the view moves above the topmost tile.
                if (sprite.transform.position.y + sprite.bounds.size.y / 2 < cam.transform.position.y - (heightCamera / 2))
                {
                    SpriteRenderer t = sprites[0];
                    foreach (SpriteRenderer s in sprites)
                    {
                        if (s.transform.position.y > t.transform.position.y)
                            t = s;
                    }
                    sprite.transform.position = new Vector2(t.transform.position.x , t.transform.position.y + t.bounds.size.y / 2 + sprite.bounds.size.y / 2);
                }
            }
            
            else if (Dir == Direction.Up)
            {
                // A tile above the view moves below the bottommost tile.
                if (sprite.transform.position.y - sprite.bounds.size.y / 2 > cam.transform.position.y + (heightCamera / 2))
                {
                    SpriteRenderer t = sprites[0];
                    foreach (SpriteRenderer s in sprites)
                    {
                        if (s.transform.position.y < t.transform.position.y)
                            t = s;
                    }
                    sprite.transform.position = new Vector2(t.transform.position.x, t.transform.position.y - t.bounds.size.y / 2 - sprite.bounds.size.y / 2);
                }
            }
            // Translate defaults to local space, so a rotated tile moves along its own axes.
            // Repositioning happens before this frame's move.
            if (Dir==Direction.Left)
                sprite.transform.Translate(new Vector2(Time.deltaTime * Speed * (-1), 0));
            else if (Dir == Direction.Right)
                sprite.transform.Translate(new Vector2(Time.deltaTime * Speed, 0));
            else if (Dir == Direction.Down)
                sprite.transform.Translate(new Vector2(0 , Time.deltaTime * Speed*(-1)));
            else if (Dir == Direction.Up)
                sprite.transform.Translate(new Vector2(0, Time.deltaTime * Speed));
        }
    }
}
