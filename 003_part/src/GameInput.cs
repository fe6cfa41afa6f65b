using System;
using UnityEngine;

/// <summary>
/// The office game's input: OnTyping is raised on each frame the player types.
/// </summary>
public class GameInput : MonoBehaviour
{
    public static GameInput instance;

    public event Action OnTyping;

    private void Awake()
    {
        instance = this;
    }

    private void Update()
    {
        if (Input.inputString.Length > 0)
        {
            OnTyping?.Invoke();
        }
    }
}
