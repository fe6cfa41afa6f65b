/*
 * Types the opening line with the intro speaking sound, then lets a click pass control to the boss
 * briefing. canClick stays false until the typing coroutine ends, so GotoGameScene does nothing
 * before the whole line is shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class intro : MonoBehaviour
{
    [SerializeField] private TMP_Text mainText;
    [SerializeField] private Boss bossPage;

    private bool canClick = false;

    public void StartIntro()
    {
        DoIt();
    }

    void DoIt()
    {
        StartCoroutine(TypeSentence("The year is 19XX. In a remote village of a dictatorial regime, you are hired as an Executioner."));
    }

    /// <summary>
    /// Uses SpeakMWord rather than the voice the boss and prisoners use, at the same rate of 0.025
    /// s per character.
    /// </summary>
    IEnumerator TypeSentence(string sentence)
    {
        mainText.text = "";
        foreach (char s in sentence.ToCharArray())
        {
            mainText.text += s;
            SoundManager.Instance.SpeakMWord();
            yield return new WaitForSeconds(0.025f);
        }
        SoundManager.Instance.StopSpeak();
        canClick = true;
    }

    /// <summary>
    /// Hides this page first, then calls BossIntro so the boss greeting starts typing.
    /// </summary>
    public void GotoGameScene()
    {
        if (canClick)
        {
            this.gameObject.SetActive(false);
            bossPage.BossIntro();
        }
    }
}
