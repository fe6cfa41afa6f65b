/*
 * Holds one prisoner's thirteen lines and types them into mainText one character at a time, with a
 * voice sound per character. It keeps no HannibalCox reference and does not override TellHannibal,
 * so the prisoner version of that method applies.
 */
using UnityEngine;
using TMPro;
using System.Collections;
using System.Collections.Generic;

public class MorrisSchneider : prisoner
{
    [SerializeField]
    private TMP_Text mainText;

    private Dictionary<int, Dialogue> dialogues = new Dictionary<int, Dialogue>();

    private void Start()
    {
        // Several entries are only an ellipsis or a question mark; key 11 answers the right gift
        // and key 12 is the dying line.
        this.dialogues.Add(0, new Dialogue("..."));
        this.dialogues.Add(1, new Dialogue("I wish I did not do it."));
        this.dialogues.Add(2, new Dialogue("I think I have seen this guy visiting his parents in the factory."));
        this.dialogues.Add(3, new Dialogue("..."));
        this.dialogues.Add(4, new Dialogue("..."));
        this.dialogues.Add(5, new Dialogue("..."));
        this.dialogues.Add(6, new Dialogue("?"));
        this.dialogues.Add(7, new Dialogue("He must have killed those workers. It must be."));
        this.dialogues.Add(8, new Dialogue("..."));
        this.dialogues.Add(9, new Dialogue("..."));
        this.dialogues.Add(10, new Dialogue("..."));
        this.dialogues.Add(11, new Dialogue("God please forgive me."));
        this.dialogues.Add(12, new Dialogue("..."));
    }

    /// <summary>
    /// Sets the whole dying line at once, with no typing or sound.
    /// </summary>
    public override void DeadNote()    {
        mainText.text = this.dialogues[12].message;
    }

    public override void Speak(int i){
        StopAllCoroutines();
        StartCoroutine(TypeSentence(this.dialogues[i].message));
    }
    public override void ReceiveGift(int i){
        StopAllCoroutines();
        // Only gift 1 leads to entry 11 and BeingHappy.
        if(i != 1)
        {
            StartCoroutine(TypeSentence("It won't make me laugh..."));
            return;
        }
        StartCoroutine(TypeSentence(this.dialogues[11].message));
        this.BeingHappy();
    }

     /// <summary>
     /// Clears mainText first, so a restarted line never keeps letters from one that was cut off.
     /// </summary>
     private IEnumerator TypeSentence (string sentence)
    {
        mainText.text = "";
        foreach(char letter in sentence.ToCharArray())
        {
            mainText.text += letter;
            SoundManager.Instance.SpeakAWord();
            yield return new WaitForSeconds(0.025f);
        }
        SoundManager.Instance.StopSpeak();
    }
    
}
