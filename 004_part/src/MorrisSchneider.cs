/*
 * Scripts one prisoner's death note, a two-line conversation gated on
 * DialogueManager.currentDialogueId and a one-line reply to gift 0, each conversation run as a
 * coroutine on this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UniRx;

public class MorrisSchneider : prisoner
{
    public override void DeadNote()
    {
        var dn = new Note();
        GameManager.Instance.DEAD_NOTE("Morris Schneider is dead. Call 113 to take care of the body and remove him out of roster. PLEASE DO NOT USE THIS NOTE", dn);
        // Flags manager's current prisoner dead, so this prisoner must be current.
        manager.Instance.KillCurrentPrisoner();
    }

    public override void Speak(int i) 
    {
        IEnumerator Conversation(string sentence) 
        {
            yield return DialogueManager.Instance.TypeSentence("Morris Schneider: What time is it?"); 
            // Holds until the id is 1; then the second line plays and the coroutine waits for 0.
            yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 1);
            yield return DialogueManager.Instance.TypeSentence("Morris Schneider: I'm awfully hungry, what's for dinner?"); 
            yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 0);
        }

        StartCoroutine(Conversation(""));
    }

    public override void ReceiveGift(int i) 
    {
        // Only gift 0 is answered.
        if(i == 0) 
        {
            IEnumerator Conversation(string sentence)
            {
                yield return DialogueManager.Instance.TypeSentence("Morris Schneider: My gums!… Oh, wasabi! Did I eat too much? I'm so sorry, I normally don't scarf my food like a schmuck O_o;");
                yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 0);
            }
            StartCoroutine(Conversation(""));
        }
    }
}
