/*
 * Scripts one prisoner. DeadNote posts a death note and flags manager's current prisoner dead,
 * Speak runs a conversation gated on DialogueManager.currentDialogueId, and ReceiveGift answers
 * gift 0 with two gated lines. The conversation's gates run 1, 1, 2, 1, 3, 1, 0; at 2 it calls
 * BeingHappy and at 3 it calls BeingSurprised, and each posts a sanity note for the ids it lists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UniRx;

public class IvanTrivett : prisoner
{
    public override void DeadNote()
    {
        var dn = new Note();
        GameManager.Instance.DEAD_NOTE("Ivan Trivett is dead. Call 113 to take care of the body and remove him out of roster. PLEASE DO NOT USE THIS NOTE", dn);
        // Acts on whichever prisoner manager holds as current.
        manager.Instance.KillCurrentPrisoner();
    }

    public override void Speak(int i) 
    {
        IEnumerator Conversation(string sentence) 
        {
            yield return DialogueManager.Instance.TypeSentence("Ivan Trivett: I should think so! Last nite: due to a slip up...a critical switch misplaced. "); 
            yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 1);
            yield return DialogueManager.Instance.TypeSentence("Ivan Trivett: Causing an enormous nuclear blast that sent a surge of molten lava...  111 miles down to the earth's core.");
            yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 1);
            yield return DialogueManager.Instance.TypeSentence("Ivan Trivett: ind now - we'll continue to be locked in a devastating earth battle.  I should think that would be fear enough for any human!");
            // The two-second lines pass freely while the id stays at 1; this gate holds until the
            // id becomes 2.
            yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 2);
            BeingHappy();
            // The player's name is read when this line is reached, so a name changed during the
            // talk shows here.
            yield return DialogueManager.Instance.TypeSentence("Ivan Trivett: WHAT? No. We can't risk it "+ GameManager.Instance.Player.name+"! If the slicer hits metal on the oppesite end. "); 
            yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 1);
            yield return DialogueManager.Instance.TypeSentence("Ivan Trivett: The circuit might automatically lock causing a short in the primary cables or the oven itself. Do you understand? "); 
            // Holds for 3; the id of 1 that released the previous gate does not satisfy it.
            yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 3);
            BeingSurprised();
            yield return DialogueManager.Instance.TypeSentence("Ivan Trivett: You mean if both of our slicers go off at the same time..."); 
            yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 1);
            yield return DialogueManager.Instance.TypeSentence("Ivan Trivett: it could cause another atomic explosion; million times more devasting than the last one"); 
            yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 0);
        }

        StartCoroutine(Conversation(""));
    }

    public override void ReceiveGift(int i) 
    {
        // Only gift 0 has a reply; its two lines are gated on 1 and then on 0.
        if(i == 0) 
        {
            IEnumerator Conversation(string sentence)
            {
                yield return DialogueManager.Instance.TypeSentence("Ivan Trivett: Is this a bribe? For what gain?");
                yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 1);
                yield return DialogueManager.Instance.TypeSentence("Ivan Trivett: Ah, I see... I will take the mochi but, the wasabi and sake I will give back to you.");
                yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 0);
            }
            StartCoroutine(Conversation(""));
        }
    }
}
