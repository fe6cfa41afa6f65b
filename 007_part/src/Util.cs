using UnityEngine;

public static class Util{

    //metodo que normaliza velocidades para que todos tengan una velocidad similar en diferentes plataformas
    public static float scale (float OldMin, float OldMax, float NewMin, float NewMax, float OldValue)
    {
        float OldRange = (OldMax - OldMin);
        float NewRange = (NewMax - NewMin);
        // OldMin equal to OldMax divides by zero. Example: scale(0,10,0,100,5) gives 50.
        float NewValue = (((OldValue - OldMin) * NewRange) / OldRange) + NewMin;
         
        return NewValue;
    }
}
