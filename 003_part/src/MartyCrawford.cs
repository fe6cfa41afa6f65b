/*
 * Holds one prisoner's thirteen lines and types them into mainText one character at a time. Speak
 * types entry i and DeadNote shows entry 12 directly. TellHannibal forwards its index to
 * hc.CheckLaugh and then shows surprise.
 */
using UnityEngine;
using TMPro;
using System.Collections;
using System.Collections.Generic;

public class MartyCrawford : prisoner
{
    public HannibalCox hc;

    [SerializeField]
    private TMP_Text mainText;

    /// <summary>
    /// Filled once in Start; Speak(i) needs i between 0 and 12 or the lookup throws
    /// KeyNotFoundException.
    /// </summary>
    private Dictionary<int, Dialogue> dialogues = new Dictionary<int, Dialogue>();

    private void Start()
    {
        this.dialogues.Add(0, new Dialogue("I don't know what you are talking about. Just let me go already. In case you want to know, I did not help my brother."));
        this.dialogues.Add(1, new Dialogue("I am not sure."));
        this.dialogues.Add(2, new Dialogue("..."));
        this.dialogues.Add(3, new Dialogue("..."));
        this.dialogues.Add(4, new Dialogue("Dude. Cox and the police planned these things to kill me. I swear."));
        this.dialogues.Add(5, new Dialogue("He loves his son. He really does."));
        this.dialogues.Add(6, new Dialogue("..."));
        this.dialogues.Add(7, new Dialogue("..."));
        this.dialogues.Add(8, new Dialogue("He is my cellmate. I like his vibe."));
        this.dialogues.Add(9, new Dialogue("?"));
        this.dialogues.Add(10, new Dialogue("Dude. He and the police planned these things to kill me. I swear."));
        this.dialogues.Add(11, new Dialogue("It cannot believe this did not work. Still, it is kind of fun."));
        this.dialogues.Add(12, new Dialogue("Please… tell Todd I do not blame him…"));
    }

    public override void DeadNote()    {
        mainText.text = this.dialogues[12].message;
    }

    public override void TellHannibal(int i){
        hc.CheckLaugh(i);
        this.BeingSurprised();
    }

    public override void Speak(int i){
        // Cancels a line still typing, so the new one starts from an empty text instead of two
        // coroutines appending to mainText.
        StopAllCoroutines();
        StartCoroutine(TypeSentence(this.dialogues[i].message));
    }
    public override void ReceiveGift(int i){
        StopAllCoroutines();
        // Gift 0 is the only one this prisoner laughs at; it types entry 11 and calls BeingHappy.
        if(i != 0)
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
        // Each character is appended and followed by a SpeakAWord call, so the voice sound runs
        // for as long as the line is typing.
        foreach(char letter in sentence.ToCharArray())
        {
            mainText.text += letter;
            SoundManager.Instance.SpeakAWord();
            yield return new WaitForSeconds(0.025f);
        }
        SoundManager.Instance.StopSpeak();
    }

}
