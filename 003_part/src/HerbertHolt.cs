/*
 * Gives this prisoner his lines and his one accepted gift on top of the shared prisoner behaviour.
 * The dialogue table holds keys 0 to 12: Speak types any key it is given, key 11 is the reply to
 * the right gift, and key 12 is shown instantly when he dies. Each call that starts typing first
 * stops the previous coroutine, so mainText holds only one line at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class HerbertHolt : prisoner
{
    [SerializeField] private TMP_Text mainText;
    private Dictionary<int, Dialogue> dialogues = new Dictionary<int, Dialogue>();
    void Start()
    {
        dialogues.Add(0, new Dialogue("Propaganda. Blah, blah, blah. Stop reading words. What do you actually think?. Those workers, I did not kill them. Well, you already know I did not pysically kill them but I did not hire a hitman neither. That man killed them for some reasons that I would never know."));
        dialogues.Add(1, new Dialogue("I will give you a fortune if you let me go. No? It's worth a try. If you want to do anything for me, kill Hannibal Cox."));
        dialogues.Add(2, new Dialogue("His parents worked for the factory. They were active in the union."));
        dialogues.Add(3, new Dialogue("..."));
        dialogues.Add(4, new Dialogue("..."));
        dialogues.Add(5, new Dialogue("..."));
        dialogues.Add(6, new Dialogue("He had some, dispute with his manager. I talked to him after the tragedy happened. He said he might want to believe in God."));
        dialogues.Add(7, new Dialogue("?"));
        dialogues.Add(8, new Dialogue("I can't believe he killed the Trivetts."));
        dialogues.Add(9, new Dialogue("..."));
        dialogues.Add(10, new Dialogue("Do not believe him."));
        dialogues.Add(11, new Dialogue("Thank you. Power is addicting, isn't it? Thank you for letting me taste it one last time."));
        dialogues.Add(12, new Dialogue("..."));
    }

    /// <summary>
    /// Shown without the typing effect, because BeingDie calls this and then immediately changes
    /// the face.
    /// </summary>
    public override void DeadNote()
    {
        mainText.text = dialogues[12].message;
    }

    /// <summary>
    /// Any value outside 0 to 12 throws KeyNotFoundException, because the dictionary has no default
    /// entry.
    /// </summary>
    public override void Speak(int i)
    {
        StopAllCoroutines();
        StartCoroutine(TypeSentence(dialogues[i].message));
    }

    public override void ReceiveGift(int i)
    {
        StopAllCoroutines();
        // Only gift 8 makes him laugh; laugh is set immediately, even while the reply is still
        // typing.
        if (i == 8)
        {
            StartCoroutine(TypeSentence(dialogues[11].message));
            BeingHappy();
        }
        else
            StartCoroutine(TypeSentence("It won't make me laugh..."));
    }

    /// <summary>
    /// Types at 0.025 s per character with a speaking sound, then stops the sound.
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
