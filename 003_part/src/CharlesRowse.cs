/*
 * Gives this prisoner his own lines and his reaction to gifts, on top of the shared prisoner
 * behaviour. Speak types whatever key the caller passes. Key 11 is the reply to the one gift that
 * makes him laugh, and key 12 is the line left on screen once he dies. Speak and ReceiveGift both
 * stop any running typing coroutine first, so a new line never mixes with a half-typed old one in
 * mainText.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class CharlesRowse : prisoner
{
    [SerializeField] private TMP_Text mainText;
    private Dictionary<int, Dialogue> dialogues = new Dictionary<int, Dialogue>();
    void Start()
    {
        dialogues.Add(0, new Dialogue("Whatever you say man. Not that I can refuse or anything. You will kill me no matter what right? You know. By the way, I am innocent."));
        dialogues.Add(1, new Dialogue("I just want to eat something good before I die."));
        dialogues.Add(2, new Dialogue("He is my best friend. He doesn't like lots of things but loves his cat."));
        dialogues.Add(3, new Dialogue("?"));
        dialogues.Add(4, new Dialogue("…"));
        dialogues.Add(5, new Dialogue("…"));
        dialogues.Add(6, new Dialogue("…"));
        dialogues.Add(7, new Dialogue("…"));
        dialogues.Add(8, new Dialogue("Jeffrey and Marty talk so loud every day. It is excruciating."));
        dialogues.Add(9, new Dialogue("Jeffrey and Marty talk so loud every day. It is excruciating."));
        dialogues.Add(10, new Dialogue("…"));
        dialogues.Add(11, new Dialogue("This is delicious. It reminds me of the time I ate out of town with Ivan."));
        dialogues.Add(12, new Dialogue("…"));
    }

    public override void DeadNote()
    {
        mainText.text = dialogues[12].message;
    }

    /// <summary>
    /// Any key from 0 to 12 works; other values throw KeyNotFoundException, because the lookup has
    /// no fallback.
    /// </summary>
    public override void Speak(int i)
    {
        StopAllCoroutines();
        StartCoroutine(TypeSentence(dialogues[i].message));
    }

    public override void ReceiveGift(int i)
    {
        StopAllCoroutines();
        // Only gift 5 works. It types the happy reply and calls BeingHappy, which sets laugh so
        // that killing him later costs no sanity.
        if (i == 5)
        {
            StartCoroutine(TypeSentence(dialogues[11].message));
            BeingHappy();
        }
        else
            StartCoroutine(TypeSentence("It won't make me laugh..."));
    }

    /// <summary>
    /// Adds one character and plays one speaking sound every 0.025 s, then stops the sound when the
    /// line is complete.
    /// </summary>
    IEnumerator TypeSentence(string sentence)
    {
        mainText.text = "";
        foreach (char s in sentence.ToCharArray())
        {
            mainText.text += s;
            SoundManager.Instance.SpeakAWord();
            yield return new WaitForSeconds(0.025f);
        }
        SoundManager.Instance.StopSpeak();
    }
}
