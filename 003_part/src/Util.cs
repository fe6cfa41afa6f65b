/*
 * Linearly maps a value from one range to another; for example, 5 in 0–10 maps to 60 in 0–120.
 * Equal OldMin and OldMax give infinity or NaN.
 */
using UnityEngine;

public static class Util
{
    public static float scale(float OldMin, float OldMax, float NewMin, float NewMax, float OldValue){
 
        float OldRange = (OldMax - OldMin);  
        float NewRange = (NewMax - NewMin);  
        return (((OldValue - OldMin) * NewRange) / OldRange) + NewMin;

    }
}
