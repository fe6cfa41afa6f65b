/*
 * Scene-wide singleton that routes the player's talk to manager's current prisoner and holds
 * currentDialogueId, the value that every prisoner conversation polls at its gates.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UniRx;

public class DialogueManager : Singleton<DialogueManager>
{
    public ReactiveProperty<int> currentDialogueId = new ReactiveProperty<int>();

    public void PlayerAsk() 
    {
        manager.Instance.currentPrisoner.Speak(0);
    }

    public void PlayerTalk(int i) 
    {
        // Unlike PlayerAsk, this checks that the prisoner is not dead before it speaks.
        if (manager.Instance.TalkToCurrentPrisoner())
            manager.Instance.currentPrisoner.Speak(i);
    }

    /// <summary>
    /// When yielded from a coroutine this runs nested, so the caller resumes after two seconds.
    /// </summary>
    public IEnumerator TypeSentence(string sentence) 
    {
        yield return new WaitForSeconds(2);
    }
}
