/*
 * Gives one prisoner his lines and reactions. Start loads thirteen entries, Speak types one into
 * mainText and DeadNote shows entry 12. ReceiveGift reacts to a gift index, and TellHannibal
 * forwards an index to the HannibalCox reference.
 */
using UnityEngine;
using TMPro;
using System.Collections;
using System.Collections.Generic;

public class ToddCrawford : prisoner
{
    /// <summary>
    /// Must be set before TellHannibal runs; it is this prisoner's only link to CheckLaugh.
    /// </summary>
    public HannibalCox hc;

    [SerializeField]
    private TMP_Text mainText;

    private Dictionary<int, Dialogue> dialogues = new Dictionary<int, Dialogue>();

    private void Start()
    {
        this.dialogues.Add(0, new Dialogue("Just kill me if you really can do it. Annoying prick. I did not touch those women if you want  to know. Haha."));
        this.dialogues.Add(1, new Dialogue("If I knew I would have been caught anyways, I might as well actually do it."));
        this.dialogues.Add(2, new Dialogue("..."));
        this.dialogues.Add(3, new Dialogue("..."));
        this.dialogues.Add(4, new Dialogue("I saw him lots of time in between the cases. He always smiled at his own commendation medals. Pretty narcissistic right?"));
        this.dialogues.Add(5, new Dialogue("?"));
        this.dialogues.Add(6, new Dialogue("..."));
        this.dialogues.Add(7, new Dialogue("..."));
        this.dialogues.Add(8, new Dialogue("..."));
        this.dialogues.Add(9, new Dialogue("My little brother is really dumb. There is not anything I can really do. Also, can I just say something? Marty and Jeffrey's cell is so noisy. They talk all day."));
        this.dialogues.Add(10, new Dialogue("..."));
        this.dialogues.Add(11, new Dialogue("You went to take photos of his son and gave them to him. He shed tears of joy."));
        this.dialogues.Add(12, new Dialogue("..."));
    }

    public override void DeadNote()    {
        mainText.text = this.dialogues[12].message;
    }

    /// <summary>
    /// hc receives the index first; BeingSurprised runs only after CheckLaugh returns.
    /// </summary>
    public override void TellHannibal(int i){
        hc.CheckLaugh(i);
        this.BeingSurprised();
    }

    public override void Speak(int i){
        StopAllCoroutines();
        StartCoroutine(TypeSentence(this.dialogues[i].message));
    }
    public override void ReceiveGift(int i){
        StopAllCoroutines();
        // Gift 7 is the only one that makes this prisoner laugh. For example, ReceiveGift(3) types
        // the refusal and leaves BeingHappy uncalled.
        if(i != 7)
        {
            StartCoroutine(TypeSentence("It won't make me laugh..."));
            return;
        }
        // The first character of entry 11 appears in this frame, before BeingHappy runs.
        StartCoroutine(TypeSentence(this.dialogues[11].message));
        this.BeingHappy();
    }

     private IEnumerator TypeSentence (string sentence)
    {
        mainText.text = "";
        foreach(char letter in sentence.ToCharArray())
        {
            // Text grows by one character per step, so the visible line is always a prefix of the
            // sentence.
            mainText.text += letter;
            SoundManager.Instance.SpeakAWord();
            yield return new WaitForSeconds(0.025f);
        }
        SoundManager.Instance.StopSpeak();
    }
}
