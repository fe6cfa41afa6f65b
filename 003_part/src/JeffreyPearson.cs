/*
 * Gives one prisoner his spoken lines. Start fills thirteen entries keyed 0 to 12. Speak and
 * ReceiveGift type a line into mainText one character at a time, with a SoundManager voice sound
 * for each character. DeadNote shows entry 12 at once, without typing. TellHannibal passes its
 * index to the HannibalCox reference.
 */
using UnityEngine;
using TMPro;
using System.Collections;
using System.Collections.Generic;

public class JeffreyPearson : prisoner
{
    public HannibalCox hc;

    [SerializeField]
    private TMP_Text mainText;

    /// <summary>
    /// Keys 0 to 10 answer Speak, key 11 is the laugh line for the right gift and key 12 is the
    /// dying line.
    /// </summary>
    private Dictionary<int, Dialogue> dialogues = new Dictionary<int, Dialogue>();

    private void Start()
    {
        this.dialogues.Add(0, new Dialogue("You might not believe it but I am innocent. I have been framed. Please think very careful before you do it. If you are still going to do it, I will haunt you in your sleep every single night. I will curse you forever. Forever."));
        this.dialogues.Add(1, new Dialogue("I want to get out of course."));
        this.dialogues.Add(2, new Dialogue("I am sorry that his parents died but it has nothing to do with me. I hate this man. Does not mean that I want his family members dead."));
        this.dialogues.Add(3, new Dialogue("..."));
        this.dialogues.Add(4, new Dialogue("..."));
        this.dialogues.Add(5, new Dialogue("Marty keeps telling me he is innocent. Well, everyone here does. I guess Todd is a big bad villain."));
        this.dialogues.Add(6, new Dialogue("..."));
        this.dialogues.Add(7, new Dialogue("..."));
        this.dialogues.Add(8, new Dialogue("?"));
        this.dialogues.Add(9, new Dialogue("Funny guy. He told me he wanted to fly like in a PiOar movie."));
        this.dialogues.Add(10, new Dialogue("..."));
        this.dialogues.Add(11, new Dialogue("*laugh hysterically*"));
        this.dialogues.Add(12, new Dialogue("I… will not forgive you…"));
    }

    public override void DeadNote()    {
        mainText.text = this.dialogues[12].message;
    }

    /// <summary>
    /// Forwards i to hc.CheckLaugh before BeingSurprised, so hc must be assigned or the call throws
    /// before the reaction plays.
    /// </summary>
    public override void TellHannibal(int i){
        hc.CheckLaugh(i);
        this.BeingSurprised();
    }

    /// <summary>
    /// i must be a key from 0 to 12 and Start must already have run, or the lookup throws
    /// KeyNotFoundException. Each call stops a line still typing before it starts its own.
    /// </summary>
    public override void Speak(int i){
        StopAllCoroutines();
        StartCoroutine(TypeSentence(this.dialogues[i].message));
    }
    public override void ReceiveGift(int i){
        StopAllCoroutines();
        // Only gift 4 makes this prisoner laugh; any other index types the fixed refusal and
        // returns before BeingHappy.
        if(i != 4)
        {
            StartCoroutine(TypeSentence("It won't make me laugh..."));
            return;
        }
        StartCoroutine(TypeSentence(this.dialogues[11].message));
        this.BeingHappy();
    }

     private IEnumerator TypeSentence (string sentence)
    {
        mainText.text = "";
        foreach(char letter in sentence.ToCharArray())
        {
            mainText.text += letter;
            SoundManager.Instance.SpeakAWord();
            // One character every 0.025 s, so a 40-character line takes about one second to
            // finish.
            yield return new WaitForSeconds(0.025f);
        }
        // Reached only if the loop finishes; a coroutine cut off by StopAllCoroutines never calls
        // StopSpeak.
        SoundManager.Instance.StopSpeak();
    }

}
