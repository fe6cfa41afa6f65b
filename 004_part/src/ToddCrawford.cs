/*
 * Scripts one prisoner: two TellHannibal conversations, a gated Speak, a gift reply and a death
 * note, each conversation started as a coroutine on this object and paced by
 * DialogueManager.currentDialogueId. Both TellHannibal branches add 0.03 to the sanity bar at
 * their 2-gate and then call CheckLaugh on the HannibalCox in hc. In branch 1, CheckLaugh(1) adds
 * 0.03 more, so that branch raises the bar by 0.06 in total.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UniRx;

public class ToddCrawford : prisoner
{
    /// <summary>
    /// Must reference a HannibalCox before a TellHannibal conversation reaches its 2-gate, or
    /// CheckLaugh throws.
    /// </summary>
    public HannibalCox hc;
    public override void DeadNote()
    {
        var dn = new Note();
        GameManager.Instance.DEAD_NOTE("Rock Crawford is dead. Call 113 to take care of the body and remove him out of roster. PLEASE DO NOT USE THIS NOTE", dn);
        // Acts on manager.currentPrisoner, not on this object, so this prisoner must be current.
        manager.Instance.KillCurrentPrisoner();
    }

    public override void TellHannibal(int i) 
    {
        // Values besides 0 and 1 do nothing.
        if (i == 0)
        {
            IEnumerator Conversation(string sentence)
            {
                yield return DialogueManager.Instance.TypeSentence("Todd Crawford: You Wanna See The Inside Of Your Eyelids?!");
                // While the id stays at 1, the four 1-gates pass one after another, so five lines
                // run for about ten seconds before the hold on 2.
                yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 1);
                yield return DialogueManager.Instance.TypeSentence("Todd Crawford: what the hell is THAT thing holding you MR. Lecter?!");
                yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 1);
                yield return DialogueManager.Instance.TypeSentence("Todd Crawford: What's the matter meat bag?! decide to rip your tongue out."); 
                yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 1);
                yield return DialogueManager.Instance.TypeSentence("Todd Crawford: That's a great look for you Thespian! A little tarting up!");
                yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 1);
                yield return DialogueManager.Instance.TypeSentence("Todd Crawford: Hey! Meathead let TOM have a turn!");
                yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 2);
                // The sequence at the gate is +0.03, then CheckLaugh(0) with no effect, then
                // BeingHappy; starting from 0.20, the bar reads 0.23.
                manager.Instance.sanityBar.fillAmount += 0.03f;
                hc.CheckLaugh(0);
                // Sets Notecard.narrative_happen and posts a note only for the ids BeingHappy
                // lists.
                BeingHappy();
                yield return DialogueManager.Instance.TypeSentence("Todd Crawford: Do I have to CLEAN that up? oh those folks are really gonna be happy!");
                yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 1);
                yield return DialogueManager.Instance.TypeSentence("Todd Crawford: This is MID TOWN GENERAL; not ATLANTA GENERAL!! OK? ONE PERSON doesn't DO ALL THE WORK!!");
                yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 1);
                yield return DialogueManager.Instance.TypeSentence("Todd Crawford: You guys are easy; you're a cup cakes - hey you guys look like Alligator dung; \"God granted me a wish!\""); 
                yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 1);
                // No gate follows, so the coroutine ends two seconds after this line starts.
                yield return DialogueManager.Instance.TypeSentence("Todd Crawford: \"Shoot me! I'm one of God's prisoners!\" There - doesn't that make you feel better?!");
            }
            // Each call starts a separate coroutine, and one that is already running continues
            // beside it.
            StartCoroutine(Conversation(""));
        }
        else if (i == 1) 
        {
            IEnumerator Conversation(string sentence)
            {
                yield return DialogueManager.Instance.TypeSentence("Todd Crawford: hey therefrederick - \"Violent fn' pubic eyebrows!");
                yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 1);
                yield return DialogueManager.Instance.TypeSentence("Todd Crawford: hey Rock Crawford is here!");
                // Holds for 2 after only two lines.
                yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 2);
                // Worked example: starting from 0.50, the bar reads 0.53 here and 0.56 after
                // CheckLaugh(1), which also starts HannibalCox's reply alongside this
                // conversation; Image clamps fillAmount at 1.
                manager.Instance.sanityBar.fillAmount += 0.03f;
                hc.CheckLaugh(1);
                BeingHappy();
                yield return DialogueManager.Instance.TypeSentence("Todd Crawford: \"Pepe Hen Hook en therefrederick?\" I saw that!");
                yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 1);
                yield return DialogueManager.Instance.TypeSentence("Todd Crawford: I am starting to feel nauseated; I think I'm going to have to move away from the yuppie puppie!");
                yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 1);
                yield return DialogueManager.Instance.TypeSentence("Todd Crawford:OPEN YOUR FN EYES!"); 
                yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 1);
                // Ends without waiting for id 0.
                yield return DialogueManager.Instance.TypeSentence("Todd Crawford: can you believe these sissies!?!");
            }
            StartCoroutine(Conversation(""));
        }
    }

    public override void Speak(int i) 
    {
        IEnumerator Conversation(string sentence) 
        {
            yield return DialogueManager.Instance.TypeSentence("Todd Crawford: YOU LOOKING AT ME?!"); 
            // The five 1-gates pass quickly while the id stays at 1; only the final gate on 0
            // holds the coroutine open.
            yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 1);
            yield return DialogueManager.Instance.TypeSentence("Todd Crawford: hey, HEY!! YOU! LOOKING AT ME?!?!"); 
            yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 1);
            // Player.name is read when this line is reached.
            yield return DialogueManager.Instance.TypeSentence("Todd Crawford: Are you looking at me, "+ GameManager.Instance.Player.name+"?"); 
            yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 1);
            yield return DialogueManager.Instance.TypeSentence("Todd Crawford: HEY BIG BOY I'M JUST FOLLOWING YOU AROUND!"); 
            yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 1);
            yield return DialogueManager.Instance.TypeSentence("Todd Crawford: Why you trying to act all special and stuff?! Mess with me, and I'll skull-f*ck you!"); 
            yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 1);
            yield return DialogueManager.Instance.TypeSentence("Todd Crawford: Wanna see the inside of your eyelids?!"); 
            yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 0);
        }

        StartCoroutine(Conversation(""));
    }

    public override void ReceiveGift(int i) 
    {
        // Only gift 0 is answered; its lines are gated on 1 and then on 0.
        if(i == 0) 
        {
            IEnumerator Conversation(string sentence)
            {
                yield return DialogueManager.Instance.TypeSentence("Todd Crawford: Hey! What's this? egg rolls? I don't trust you, Mr."+ GameManager.Instance.Player.name+ "hmmmm..");
                yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 1);
                yield return DialogueManager.Instance.TypeSentence("Todd Crawford: normally I'd eat you but how right now I want to piss you off because it's funny.");
                yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 0);
            }
            StartCoroutine(Conversation(""));
        }
    }
}
