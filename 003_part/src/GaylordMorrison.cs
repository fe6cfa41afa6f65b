/*
 * Gives this prisoner his lines and gift reaction on top of the shared prisoner behaviour. Speak
 * looks up the key it is given in a table of 13 entries, 0 to 12, and types it into mainText. Key
 * 11 answers the accepted gift, and key 12 is the death line. Every entry point stops the running
 * coroutine before starting a new one, so only one line is ever being typed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class GaylordMorrison : prisoner
{
    [SerializeField] private TMP_Text mainText;
    private Dictionary<int, Dialogue> dialogues = new Dictionary<int, Dialogue>();
    void Start()
    {
        dialogues.Add(0, new Dialogue("What do you want?"));
        dialogues.Add(1, new Dialogue("I wish you will just not bother me."));
        dialogues.Add(2, new Dialogue("..."));
        dialogues.Add(3, new Dialogue("..."));
        dialogues.Add(4, new Dialogue("?"));
        dialogues.Add(5, new Dialogue("I just arrested the brothers at the same time. It is obvious right? I am pretty sure Todd did it. Can you help me to tell Jeffrey and Marty to shut up?"));
        dialogues.Add(6, new Dialogue("..."));
        dialogues.Add(7, new Dialogue("I think he also hired a hitman to kill Trivett's family, but I have no proof."));
        dialogues.Add(8, new Dialogue("I always thought Pearson did not do it but Hannibal insisted on it. Evidence turned out fine I suppose. Also, people tell Jeffrey and Marty to shut up."));
        dialogues.Add(9, new Dialogue("I just arrested the brothers at the same time. It is obvious right? It is possible that Marty did not do it but Hannibal also managed to pull some evidence out. Also, people tell Jeffrey and Marty to shut up."));
        dialogues.Add(10, new Dialogue("He was our chief prosecutor. He always managed to charge someone and sent them to prison."));
        dialogues.Add(11, new Dialogue("I guess I had some heroic times."));
        dialogues.Add(12, new Dialogue("..."));
    }

    /// <summary>
    /// Sets the text directly instead of typing it, so the death line appears at once when BeingDie
    /// calls this.
    /// </summary>
    public override void DeadNote()
    {
        mainText.text = dialogues[12].message;
    }

    public override void Speak(int i)
    {
        StopAllCoroutines();
        StartCoroutine(TypeSentence(dialogues[i].message));
    }

    public override void ReceiveGift(int i)
    {
        StopAllCoroutines();
        // Gift 6 is the only one accepted. Any other id gets the fixed refusal typed instead, and
        // manager has already spent the turn before calling this.
        if (i == 6)
        {
            StartCoroutine(TypeSentence(dialogues[11].message));
            BeingHappy();
        }
        else
            StartCoroutine(TypeSentence("It won't make me laugh..."));
    }

    /// <summary>
    /// Clears the text, then appends one character per 0.025 s with a speaking sound, and silences
    /// the sound at the end.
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
