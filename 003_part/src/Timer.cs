using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Timer : MonoBehaviour
{
    [HideInInspector]
    public int timeSinceStart;

    // Start is called before the first frame update
    void Start()
    {
        timeSinceStart = 0;
        StartCoroutine(TimerCoroutine());
    }

    private IEnumerator TimerCoroutine()
    {
        while (true)
        {
            // Counts hundredths of a second; with frames longer than 10 ms it ticks at most once
            // per frame and runs slow.
            yield return new WaitForSeconds(0.01f);
            timeSinceStart += 1;
            GetComponent<TMPro.TextMeshProUGUI>().text = GetTimerString();
        }
    }

    public string GetTimerString()
    {
        // Example: 12345 gives 2 minutes, 3 seconds, 45 hundredths, shown as "02:03.45".
        int minutes = timeSinceStart / 6000;
        int seconds = timeSinceStart / 100 - minutes * 60;
        int milliseconds = timeSinceStart % 100;
        string result = (minutes < 10 ? "0" : "") + minutes + ":" + (seconds < 10 ? "0" : "") + seconds + "." + (milliseconds < 10 ? "0" : "") + milliseconds;
        return result;
    }
}
