/*
 * Gives this prisoner his lines and gift reaction on top of the shared prisoner behaviour. Speak
 * and ReceiveGift stop any typing in progress and type a new line into mainText. Key 11 is the
 * reply to his accepted gift, and key 12 is set instantly on death.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class IvanTrivett : prisoner
{
    [SerializeField] private TMP_Text mainText;
    private Dictionary<int, Dialogue> dialogues = new Dictionary<int, Dialogue>();
    void Start()
    {
        dialogues.Add(0, new Dialogue("..."));
        dialogues.Add(1, new Dialogue("..."));
        dialogues.Add(2, new Dialogue("?"));
        dialogues.Add(3, new Dialogue("Pig."));
        dialogues.Add(4, new Dialogue("..."));
        dialogues.Add(5, new Dialogue("..."));
        dialogues.Add(6, new Dialogue("..."));
        dialogues.Add(7, new Dialogue("My parents worked in his factory before they got killed by Pearson."));
        dialogues.Add(8, new Dialogue("Just blow a clown horn.He is a pathetic human being."));
        dialogues.Add(9, new Dialogue("..."));
        dialogues.Add(10, new Dialogue("..."));
        dialogues.Add(11, new Dialogue("*pet the cat*"));
        dialogues.Add(12, new Dialogue("Jeff… cl…"));
    }

    public override void DeadNote()
    {
        mainText.text = dialogues[12].message;
    }

    /// <summary>
    /// Stopping coroutines first keeps an earlier line from continuing to append characters to the
    /// new one.
    /// </summary>
    public override void Speak(int i)
    {
        StopAllCoroutines();
        StartCoroutine(TypeSentence(dialogues[i].message));
    }

    public override void ReceiveGift(int i)
    {
        StopAllCoroutines();
        // Gift 3 is the only one that triggers BeingHappy; anything else types the refusal.
        if (i == 3)
        {
            StartCoroutine(TypeSentence(dialogues[11].message));
            BeingHappy();
        }
        else
            StartCoroutine(TypeSentence("It won't make me laugh..."));
    }

    /// <summary>
    /// One character and one speaking sound every 0.025 s; the sound is stopped after the last
    /// character.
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
