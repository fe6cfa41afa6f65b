/*
 * Scripts one prisoner whose TellHannibal plays one of two gated conversations. When
 * DialogueManager.currentDialogueId reaches 2, each conversation calls CheckLaugh on the
 * HannibalCox in hc, and that prisoner may answer in parallel on its own object. Speak and
 * ReceiveGift run further conversations gated on the same id, and DeadNote posts a note before it
 * flags manager's current prisoner dead. Sanity rises in two places: TellHannibal 0 adds 0.03
 * directly, and TellHannibal 1 adds 0.03 through CheckLaugh(1).
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UniRx;

public class JeffreyPearson : prisoner
{
    /// <summary>
    /// Must reference a HannibalCox before a TellHannibal conversation reaches its 2-gate, or the
    /// CheckLaugh call throws.
    /// </summary>
    public HannibalCox hc;
    public override void DeadNote()
    {
        var dn = new Note();
        GameManager.Instance.DEAD_NOTE("Jeffrey Pearson is dead. Call 113 to take care of the body and remove him out of roster. PLEASE DO NOT USE THIS NOTE", dn);
        // Acts on manager.currentPrisoner, so this prisoner must be current when it runs.
        manager.Instance.KillCurrentPrisoner();
    }

    public override void TellHannibal(int i) 
    {
        // Values other than 0 and 1 start nothing.
        if (i == 0)
        {
            // Each branch defines its own local Conversation, and the two share no state.
            IEnumerator Conversation(string sentence)
            {
                yield return DialogueManager.Instance.TypeSentence("Jeffrey Pearson: Hey what's up with your face, Hannibal? You losing it or something? I never saw it with a hole in it before..");
                // While the id stays at 1, these 1-gates pass on their next checks and the lines
                // follow two seconds apart.
                yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 1);
                yield return DialogueManager.Instance.TypeSentence("Jeffrey Pearson: Funny, man. What are you doing - dragging this ape along in your breathing mask? What's he, your plumber?");
                yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 1);
                yield return DialogueManager.Instance.TypeSentence("Jeffrey Pearson: What's the matter with your , eye, monkeyman? Dont' your recognize your breakfast? What's that meat doing with all that grease on it?  Ha ha!");
                yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 1);
                yield return DialogueManager.Instance.TypeSentence("Jeffrey Pearson: Hey!! Face!  Monkeyman is hungry. Huh, huh, huh, hu-huh, huh-huh");
                // Holds until the id becomes 2.
                yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 2);
                // The order at this point is +0.03 on the sanity bar, then CheckLaugh(0), which
                // returns without effect, then BeingHappy's flag and note. Starting from 0.50, the
                // bar reads 0.53.
                manager.Instance.sanityBar.fillAmount += 0.03f;
                hc.CheckLaugh(0);
                BeingHappy();
                yield return DialogueManager.Instance.TypeSentence("Jeffrey Pearson: Ha ha. You're too much. Hannibal - What a wiseass.");
                yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 1);
                yield return DialogueManager.Instance.TypeSentence("Jeffrey Pearson: Doctor. Mr. Lecter..How can I put this delicately?");
                // The 0-gate keeps this coroutine alive until the id resets.
                yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 0);
            }
            // Each call starts a new coroutine, and one that is already running keeps going beside
            // it.
            StartCoroutine(Conversation(""));
        }
        else if (i == 1) 
        {
            IEnumerator Conversation(string sentence)
            {
                yield return DialogueManager.Instance.TypeSentence("Jeffrey Pearson: Who? the 'Cream of the crop' guy? Okay hold on, look, bear with me, 'cause I'm just about ready to begin. Good brief opening - let's see if we can get through it.");
                yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 1);
                yield return DialogueManager.Instance.TypeSentence("Jeffrey Pearson:  'Good morning,  this is Captain Jeffrey Pearson speaking.  And what's this-\" Hey, who's that talking?");
                yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 1);
                yield return DialogueManager.Instance.TypeSentence("Jeffrey Pearson: Jesus is this that cheese head telling me to stop picking my nose again?");
                yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 1);
                yield return DialogueManager.Instance.TypeSentence("Jeffrey Pearson: How am I supposed to do that and pilot the aircraft?");
                yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 1);
                yield return DialogueManager.Instance.TypeSentence("Jeffrey Pearson: Pepe-Henhook - someone talking like there's a plum stuck up his keester");
                // After this gate BeingHappy runs first; then CheckLaugh(1) adds 0.03 and starts
                // HannibalCox's own four-line conversation alongside this one.
                yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 2);
                BeingHappy();
                hc.CheckLaugh(1);
                yield return DialogueManager.Instance.TypeSentence("Jeffrey Pearson: Ho{hal}hany {hal}burbar.");
                yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 1);
                yield return DialogueManager.Instance.TypeSentence("Jeffrey Pearson: Put your windpipe back in your mouth.");
                yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 1);
                // No gate follows the last line, so this coroutine ends two seconds after the line
                // starts instead of waiting for id 0.
                yield return DialogueManager.Instance.TypeSentence("Jeffrey Pearson:s your name 'Cream of the crop', not that you needed a rocket scientist to tell you that");
            }
            StartCoroutine(Conversation(""));
        }
    }

    public override void Speak(int i) 
    {
        IEnumerator Conversation(string sentence) 
        {
            // Player.name is read each time such a line is reached.
            yield return DialogueManager.Instance.TypeSentence("Jeffrey Pearson: Mr. "+ GameManager.Instance.Player.name+ "! Doc!..WTF"); 
            yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 1);
            yield return DialogueManager.Instance.TypeSentence("Jeffrey Pearson: This prick said I ought to wait for the plain English..translation?");
            yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 1);
            yield return DialogueManager.Instance.TypeSentence("Jeffrey Pearson: No, I don't need any of that crap about lives/death/happiness. "); 
            yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 1);
            yield return DialogueManager.Instance.TypeSentence("Jeffrey Pearson: Mr. "+ GameManager.Instance.Player.name+ ", look outside"); 
            // Waits for 3, so an id still at 1 from the earlier gates keeps the talk paused here.
            yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 3);
            // Sets Notecard's shocked flag and posts a note only if this prisoner's id is one
            // BeingSurprised lists.
            BeingSurprised();
            yield return DialogueManager.Instance.TypeSentence("Jeffrey Pearson: look it's a Monkeyman"); 
            yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 1);
            yield return DialogueManager.Instance.TypeSentence("Jeffrey Pearson: Instead of a BRIEF EXPLANATION, doc, NOW that I'm seeing one"); 
            yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 1);
            yield return DialogueManager.Instance.TypeSentence("Jeffrey Pearson: Doc, some of my friends say that I'm an open book to them; well, open up, Chief! Explain to me PLEASE"); 
            yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 0);
        }

        StartCoroutine(Conversation(""));
    }

    public override void ReceiveGift(int i) 
    {
        // Only gift 0 gets a reply; its gates run 1, 1, then 0.
        if(i == 0) 
        {
            IEnumerator Conversation(string sentence)
            {
                yield return DialogueManager.Instance.TypeSentence("Jeffrey Pearson: What's this? This hurriedly packaged?");
                yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 1);
                yield return DialogueManager.Instance.TypeSentence("Jeffrey Pearson: All right, how about a deal? Tell me the names of people I'm s'posed to look for in my safe zone?");
                yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 1);
                yield return DialogueManager.Instance.TypeSentence("Jeffrey Pearson: And I'll say one thing that explains everything. Yes! I think I'll do that.. Your food is good,"+ GameManager.Instance.Player.name+".");
                yield return new WaitUntil(() => DialogueManager.Instance.currentDialogueId.Value == 0);
            }
            StartCoroutine(Conversation(""));
        }
    }
}
