/*
 * Scripts one prisoner's talk as coroutines on this object: a death note, a gated conversation and
 * a reply to gift 0. Lines advance through DialogueManager.TypeSentence, and between them the
 * coroutine waits until DialogueManager.currentDialogueId reaches a given value, so the player's
 * choices set the pace. At some gates the shared prisoner helpers post sanity notes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UniRx;

public class CharlesRowse : prisoner
{
    public override void DeadNote()
    {
        var dn = new Note();
        // DEAD_NOTE receives the message and a fresh Note; KillCurrentPrisoner then flags
        // whichever prisoner manager holds as current, so this prisoner must be current when
        // DeadNote runs.
        GameManager.Instance.DEAD_NOTE("Charles Rowse is dead. Call 113 to take care of the body and remove him out of roster. PLEASE DO NOT USE THIS NOTE", dn);
        manager.Instance.KillCurrentPrisoner();
    }

    public override void Speak(int i) 
    {
        IEnumerator Conversation(string sentence) 
        {
            yield return DialogueManager.Instance.TypeSentence("Charles Rowse: Amazing what stupidity will lead some men to do.");
            // While the id stays at 1, each gate on 1 passes on its next check, so consecutive
            // 1-gates let the lines follow at the two-second pace; a gate on another value holds
            // the talk until the id changes to that value.
            yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 1);
            yield return DialogueManager.Instance.TypeSentence("Charles Rowse: What do you mean?");
            yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 1);
            yield return DialogueManager.Instance.TypeSentence("Charles Rowse: What do you mean?");
            yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 2);
            // Reached only once the id becomes 2; BeingHappy sets Notecard's flag and posts this
            // prisoner's sanity note if its id is listed, before the next line starts.
            BeingHappy();
            yield return DialogueManager.Instance.TypeSentence("Charles Rowse: *bitter laugh*");
            yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 1);
            yield return DialogueManager.Instance.TypeSentence("Charles Rowse: You're like Taggart, only concerned about line breadth.");
            yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 1);
            yield return DialogueManager.Instance.TypeSentence("Charles Rowse: I could admire the man's brilliant facility, if it hadn't resulted in the death of eight men.");
            yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 2);
            // The same pattern with BeingSurprised follows the second 2-gate.
            BeingSurprised();
            yield return DialogueManager.Instance.TypeSentence("Charles Rowse: Murder's a part of the human experience.");
            yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 1);
            yield return DialogueManager.Instance.TypeSentence("Charles Rowse: So are sex, envy, chicken feed...and stupidity.");
            yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 1);
            yield return DialogueManager.Instance.TypeSentence("Charles Rowse: These were not examples of stupidity.");
            yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 2);
            yield return DialogueManager.Instance.TypeSentence("Charles Rowse: And, what was particularly lethal, none were examples of intelligence.");
            yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 1);
            yield return DialogueManager.Instance.TypeSentence("Charles Rowse: There was no mitigating quality, diabolical or satanic, that would've allowed you to appreciate the merits of these killings.");
            // The final gate on 0 keeps the coroutine alive until the id returns to 0.
            yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 0);
        }

        StartCoroutine(Conversation(""));
    }

    public override void ReceiveGift(int i) 
    {
        // Only gift 0 gets a reply; any other value starts nothing.
        if(i == 0) 
        {
            IEnumerator Conversation(string sentence)
            {
                yield return DialogueManager.Instance.TypeSentence("Charles Rowse: Beech? I'm not quite sure.. However, I'll say...it's more than beech.");
                yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 0);
            }
            StartCoroutine(Conversation(""));
        }
    }
}
