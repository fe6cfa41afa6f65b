/*
 * Contract for objects that start an activity chosen by an integer index.
 */
using UnityEngine;

public interface IBackgroundActivity
{
    void StartActivity(int choiceIndex);
}
