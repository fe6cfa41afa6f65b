/*
 * Scripts a prisoner whose CheckLaugh is called with 0 or 1 by other prisoners' TellHannibal
 * conversations. Speak plays one line that reads the player's name at the moment the line is
 * reached, and ReceiveGift is empty, so gifts get no reply.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UniRx;

public class HannibalCox : prisoner
{
    public override void DeadNote()
    {
        var dn = new Note();
        GameManager.Instance.DEAD_NOTE("Hannibal Cox is dead. Call 113 to take care of the body and remove him out of roster. PLEASE DO NOT USE THIS NOTE", dn);
        manager.Instance.KillCurrentPrisoner();
    }

    public override void Speak(int i) 
    {
        IEnumerator Conversation(string sentence) 
        {
            // GameManager.Instance.Player.name is read when this line runs, not when Speak is
            // called.
            yield return DialogueManager.Instance.TypeSentence("Hannibal Cox: Strange...how "+ GameManager.Instance.Player.name + " looks a lot like Clarice Sterling, but is the exact opposite of her.");
            yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 0);
        }

        StartCoroutine(Conversation(""));
    }

    public override void ReceiveGift(int i){}
    /// <summary>
    /// This is not an override, so callers need a HannibalCox reference to reach it.
    /// </summary>
    public void CheckLaugh(int i) 
    {
        // Only 1 reacts; a call with 0, as some callers make, returns without any effect.
        if(i==1) 
        {
            IEnumerator Conversation(string sentence) 
            {
                yield return DialogueManager.Instance.TypeSentence("Hannibal Cox: Gentlemen, I'm afraid I don't find any of this funny.");
                yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 1);
                yield return DialogueManager.Instance.TypeSentence("Hannibal Cox: I assure you, in the future, none of you will laugh another inappropriate time.");
                yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 1);
                yield return DialogueManager.Instance.TypeSentence("Hannibal Cox: Dr. "+ GameManager.Instance.Player.name+ ", this is a nose.");
                yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 1);
                yield return DialogueManager.Instance.TypeSentence("Hannibal Cox: It was my intention to gouge out both your eyes, but the sutures were impossible to push through soft human tissue, even Ben Cowan's.");
                yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 0);
            }
            // The sanity bump lands at call time, before the coroutine's first line; Image clamps
            // fillAmount to the 0 to 1 range.
            manager.Instance.sanityBar.fillAmount += 0.03f;
            StartCoroutine(Conversation(""));
        }
    }
}
