/*
 * Scripts one prisoner's death note, a three-line conversation gated on
 * DialogueManager.currentDialogueId (1, 1, then 0) and a single reply to gift 0, each conversation
 * started as a coroutine on this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UniRx;

public class HerbertHolt : prisoner
{
    public override void DeadNote()
    {
        var dn = new Note();
        GameManager.Instance.DEAD_NOTE("Herbert Holt is dead. Call 113 to take care of the body and remove him out of roster. PLEASE DO NOT USE THIS NOTE", dn);
        // Marks manager's current prisoner dead, which is this one only if it is current; after
        // that, DialogueManager.PlayerTalk stops starting its talk.
        manager.Instance.KillCurrentPrisoner();
    }

    public override void Speak(int i) 
    {
        IEnumerator Conversation(string sentence) 
        {
            yield return DialogueManager.Instance.TypeSentence("Herbert Holt: I have been in the War Crimes Detention Center for I think about ten years..");
            // If the id is already 1, both 1-gates pass on their next checks, so the lines arrive
            // about two seconds apart.
            yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 1);
            yield return DialogueManager.Instance.TypeSentence("Herbert Holt: I don't remember how old I was when I enter the Detention Center.. Somewhere around thirty, but I don't know my age now..");
            yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 1);
            yield return DialogueManager.Instance.TypeSentence("Herbert Holt: I don't even remember to move on time, I just wake up then stand until I fall.. I don't even remember my name.");
            yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 0);
        }

        StartCoroutine(Conversation(""));
    }

    public override void ReceiveGift(int i) 
    {
        // Other gift values start nothing.
        if(i == 0) 
        {
            IEnumerator Conversation(string sentence)
            {
                yield return DialogueManager.Instance.TypeSentence("Herbert Holt: Sake I think? These are called mochi, right? I feel calm..very calm, maybe because I ingested too much radiation in the War.. *childish_giggles*");
                // The coroutine stays alive until the id returns to 0.
                yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 0);
            }
            StartCoroutine(Conversation(""));
        }
    }
}
