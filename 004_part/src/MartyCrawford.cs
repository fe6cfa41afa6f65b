/*
 * Scripts one prisoner with two TellHannibal conversations that call CheckLaugh on the HannibalCox
 * in hc once DialogueManager.currentDialogueId reaches 2, plus a gated Speak, a gift reply and a
 * death note. Nothing here adds to the sanity bar directly; only TellHannibal 1 raises it, by 0.03
 * through CheckLaugh(1).
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UniRx;

public class MartyCrawford : prisoner
{
    /// <summary>
    /// Must reference a HannibalCox before either TellHannibal conversation reaches its 2-gate, or
    /// CheckLaugh throws.
    /// </summary>
    public HannibalCox hc;
    public override void DeadNote()
    {
        var dn = new Note();
        GameManager.Instance.DEAD_NOTE("Marty Crawford is dead. Call 113 to take care of the body and remove him out of roster. PLEASE DO NOT USE THIS NOTE", dn);
        // Flags manager's current prisoner dead, not this object directly.
        manager.Instance.KillCurrentPrisoner();
    }

    public override void TellHannibal(int i) 
    {
        // Any value of i besides 0 and 1 starts nothing.
        if (i == 0)
        {
            IEnumerator Conversation(string sentence)
            {
                yield return DialogueManager.Instance.TypeSentence("Marty Crawford: Hey one time where were you during Vietnam?");
                yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 1);
                yield return DialogueManager.Instance.TypeSentence("Marty Crawford: Squeeze 18 HSC?");
                yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 1);
                yield return DialogueManager.Instance.TypeSentence("Marty Crawford: Ha ha, no, but I had an aunt that served there close to seven years; under General Westmoreland..");
                // After three lines the talk holds for id 2; BeingHappy then posts its note before
                // CheckLaugh(0), which changes nothing.
                yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 2);
                BeingHappy();
                hc.CheckLaugh(0);
                yield return DialogueManager.Instance.TypeSentence("Marty Crawford: Yes, your name tag says Lecter, Dr. Lecter..Great car by the way, I've got one like it back at the home. ");
                yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 1);
                // No gate follows the last line, so the coroutine ends two seconds after the line
                // starts.
                yield return DialogueManager.Instance.TypeSentence("Marty Crawford: Yeah.. nice to be here, all the rest of them prisoners are real jerks.");
            }
            // Every call starts a fresh coroutine; a conversation that is already running is not
            // stopped.
            StartCoroutine(Conversation(""));
        }
        else if (i == 1) 
        {
            IEnumerator Conversation(string sentence)
            {
                yield return DialogueManager.Instance.TypeSentence("Marty Crawford: hey there Frederic..");
                yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 1);
                yield return DialogueManager.Instance.TypeSentence("Marty Crawford: who?, you mean 'Pillsbury dough boy'..");
                // After just two lines the talk holds for 2.
                yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 2);
                BeingHappy();
                // Adds 0.03 to the sanity bar and starts HannibalCox's reply coroutine, which runs
                // alongside this one; starting from 0.40, the bar reads 0.43.
                hc.CheckLaugh(1);
                yield return DialogueManager.Instance.TypeSentence("Marty Crawford: oh hey is Ivan Trivett over there with you guys..old mister 'Creme de la Creme', I heard he was in here.");
                yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 1);
                yield return DialogueManager.Instance.TypeSentence("Marty Crawford: hey watchit !!, hey hey White out, White out");
                yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 1);
                // This branch also ends without a closing gate.
                yield return DialogueManager.Instance.TypeSentence("Marty Crawford: hey, hey you 'Cream of the crop'  don't stop in the middle of that sentence ");
            }
            StartCoroutine(Conversation(""));
        }
    }

    public override void Speak(int i) 
    {
        IEnumerator Conversation(string sentence) 
        {
            // The player's name is read when this line runs.
            yield return DialogueManager.Instance.TypeSentence("Marty Crawford: Hey Mr."+ GameManager.Instance.Player.name+ ", Why am I locked up here with these guys? I'm a normal and I only killed my reading instructor Frederick Chilton with an apple core. I did it only once and then I felt better..");
            // If the id is already 1, the four 1-gates pass on successive checks, so the first
            // five lines take about ten seconds.
            yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 1);
            yield return DialogueManager.Instance.TypeSentence("Marty Crawford: I'm a normal and I didn't keep the apple core.."); 
            yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 1);
            yield return DialogueManager.Instance.TypeSentence("Marty Crawford: I didn't eat the apple core. And I didn't tell nobody the combination to my daddy's safe, neither");
            yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 1);
            yield return DialogueManager.Instance.TypeSentence("Marty Crawford: I'm a normal. Are you kidding? They got me mixed up with 'Cream of the crop' like I would do anything crazy like that! I'm just a neat year book man - just gift kid."); 
            yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 1);
            yield return DialogueManager.Instance.TypeSentence("Marty Crawford: Hey I'm a kid - RESPEC"+ GameManager.Instance.Player.name); 
            // Stays alive until the id returns to 0.
            yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 0);
        }

        StartCoroutine(Conversation(""));
    }

    public override void ReceiveGift(int i) 
    {
        // Other gift values are ignored.
        if(i == 0) 
        {
            IEnumerator Conversation(string sentence)
            {
                yield return DialogueManager.Instance.TypeSentence("Marty Crawford: So this is what you feed the prisoner..hmm..");
                yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 1);
                yield return DialogueManager.Instance.TypeSentence("Marty Crawford: Oops! I made a mess! Tell me, "+ GameManager.Instance.Player.name+", they got horse on here?");
                yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 0);
            }
            StartCoroutine(Conversation(""));
        }
    }
}
