/*
 * Counts game time in hundredths of a second from Start and shows it on this object's text as
 * minutes, seconds and hundredths. It waits in scaled time, so it stops while timeScale is 0.
 */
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
        float startTime = Time.time;
        while (true)
        {
            // Counts hundredths of a second of game time since the start.
            yield return new WaitForSeconds(0.01f);
            timeSinceStart = (int)((Time.time - startTime) * 100);
            GetComponent<TMPro.TextMeshProUGUI>().text = GetTimerString();
        }
    }

    public string GetTimerString()
    {
        // Example: 12345 gives 2 minutes, 123 minus 120 = 3 seconds and 45 hundredths, shown as
        // 02:03.45.
        int minutes = timeSinceStart / 6000;
        int seconds = timeSinceStart / 100 - minutes * 60;
        int milliseconds = timeSinceStart % 100;
        string result = (minutes < 10 ? "0" : "") + minutes + ":" + (seconds < 10 ? "0" : "") + seconds + "." + (milliseconds < 10 ? "0" : "") + milliseconds;
        return result;
    }
}
