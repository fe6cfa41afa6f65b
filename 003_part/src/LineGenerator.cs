using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Draws lines with the mouse while it is on: pressing the left button starts a line, and holding
/// it adds the pointer's world position each frame.
/// </summary>
public class LineGenerator : MonoBehaviour
{
    private List<GameObject> lines = new List<GameObject>();
    private LineRenderer currentLine;

    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            GameObject line = new GameObject("Line");
            currentLine = line.AddComponent<LineRenderer>();
            lines.Add(line);
        }

        if (Input.GetMouseButton(0) && currentLine != null)
        {
            Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            point.z = 0;
            currentLine.positionCount++;
            currentLine.SetPosition(currentLine.positionCount - 1, point);
        }
        else
        {
            currentLine = null;
        }
    }

    public void DestroyLines()
    {
        foreach (GameObject line in lines)
        {
            Destroy(line);
        }
        lines.Clear();
    }
}
