/*
 * Holds one optional callback that takes no arguments; it stays null until it is assigned.
 */
using UnityEngine;

public class Dialogue
{
    public delegate void DelegateFunction();
    public DelegateFunction buttonCallBack;
}
