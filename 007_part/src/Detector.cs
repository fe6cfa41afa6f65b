/*
 * Stores a flag and a tag string; Player requires dosto before transforming.
 */
using UnityEngine;

public class Detector : MonoBehaviour
{
    public bool dosto = false;
    public string tagging;
}
