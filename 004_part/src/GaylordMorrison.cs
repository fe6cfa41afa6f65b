/*
 * Scripts one prisoner. DeadNote posts a death note and marks manager's current prisoner dead,
 * Speak runs a coroutine of lines gated on DialogueManager.currentDialogueId, and ReceiveGift
 * replies only to gift 0. The gate values run 1, 1, 1, 2, 1, 1, 3 and then 0, and reaching 3 calls
 * BeingSurprised.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UniRx;

public class GaylordMorrison : prisoner
{
    public override void DeadNote()
    {
        var dn = new Note();
        GameManager.Instance.DEAD_NOTE("Gaylord Morrisonn is dead. Call 113 to take care of the body and remove him out of roster. PLEASE DO NOT USE THIS NOTE", dn);
        // Acts on manager.currentPrisoner, not on this object, so call it only while this prisoner
        // is current.
        manager.Instance.KillCurrentPrisoner();
    }

    public override void Speak(int i) 
    {
        IEnumerator Conversation(string sentence) 
        {
            yield return DialogueManager.Instance.TypeSentence("Gaylord Morrison: Is it peanut butter? I recognize it from the faint scent.");
            // A gate on 1 passes at once if the id is already 1, so the first four lines can flow
            // two seconds apart; the 2-gate then holds until the id changes.
            yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 1);
            yield return DialogueManager.Instance.TypeSentence("Gaylord Morrison: Gaylord, Gaylord Morrison, George");    
            yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 1);
            yield return DialogueManager.Instance.TypeSentence("Gaylord Morrison: Gr-Where ya sleeping in tonight?"); 
            yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 1);
            yield return DialogueManager.Instance.TypeSentence("Gaylord Morrison: Out beyond the softball field?");
            yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 2);
            yield return DialogueManager.Instance.TypeSentence("Gaylord Morrison: Is the sky blue?, it looks blue. I think that is...yeah, it's blue,");
            yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 1);
            yield return DialogueManager.Instance.TypeSentence("Gaylord Morrison: Grr Graves, the sun makes hair grow on your chest");
            yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 1);
            yield return DialogueManager.Instance.TypeSentence("Gaylord Morrison: It's weird but that's the truth..Grr I'm a high school sports fan");
            // Waits for id 3 specifically. BeingSurprised always sets Notecard's shocked flag and
            // posts a sanity note only for the ids it lists.
            yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 3);
            BeingSurprised();
            yield return DialogueManager.Instance.TypeSentence("Gaylord Morrison: grrr..Gaylord...Gaylord Morrison.");
            // Holding on 0 keeps the conversation coroutine running until the id resets.
            yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 0);
        }

        StartCoroutine(Conversation(""));
    }

    public override void ReceiveGift(int i) 
    {
        // Gift values other than 0 are ignored.
        if(i == 0) 
        {
            IEnumerator Conversation(string sentence)
            {
                yield return DialogueManager.Instance.TypeSentence("Gaylord Morrison: What are these? Some kind of candy? What is red sake?.. *childish_giggles* Gr");
                yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 0);
            }
            StartCoroutine(Conversation(""));
        }
    }
}
