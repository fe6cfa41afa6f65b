/*
 * Runs a scripted boss scene through coroutines on this object, each step paced by fixed waits and
 * by DialogueManager.TypeSentence, which itself takes two seconds. The intro ends by disabling
 * this object's Animator, while closing the scene sets that Animator's FadeNow parameter and then
 * asks GameManager for the next stage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UniRx;

public class Boss : MonoBehaviour
{
    public void BossIntro() 
    {
        IEnumerator StartSentence(string sentence) 
        {
            // Timeline: a 2 s wait plus 2 s for the line, so the Animator is switched off about 4
            // s after BossIntro is called.
            yield return new WaitForSeconds(2);
            yield return DialogueManager.Instance.TypeSentence("Bring the prisoners and you're done.");

            this.GetComponent<Animator>().enabled = false;
        }

        StartCoroutine(StartSentence(""));
    }

    public void KeepTalking() 
    {
        IEnumerator ExitConversation(string sentence) 
        {
            // The three lines run back to back with no gates between them, about six seconds in
            // all.
            yield return DialogueManager.Instance.TypeSentence("Please do what you're being told.");
            yield return DialogueManager.Instance.TypeSentence("Noone will care about the prisoners.");
            yield return DialogueManager.Instance.TypeSentence("Just follow the procedure and run it properly.");

        }

        StartCoroutine(ExitConversation(""));
    }

    public void CloseThisScene() 
    {
        IEnumerator NextStage(string sentence) 
        {
            // At 0 s the coroutine starts, at 3 s FadeNow is set and at 6 s the stage changes;
            // disabling or destroying this object earlier stops the coroutine before the stage
            // change.
            yield return new WaitForSeconds(3);
            this.GetComponent<Animator>().SetBool("FadeNow", true);
            yield return new WaitForSeconds(3);
            GameManager.Instance.OnNextStageButtonClick();
        }

        StartCoroutine(NextStage(""));
    }
}
