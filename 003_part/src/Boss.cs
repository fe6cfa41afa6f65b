/*
 * Runs the boss's scripted briefing that comes before each day. Greeting starts at entry 0, and
 * each KeepTalking call moves to the next entry. After the last entry, CloseThisScene hands
 * control to the game page and starts a new day through manager. Lines appear one character at a
 * time through a coroutine, and the canClick flag it shares with KeepTalking stops clicks from
 * advancing while a line is still typing. Dialogue is a plain holder for one line and an optional
 * callback.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using TMPro;

public class Boss : MonoBehaviour
{
    [SerializeField] private TMP_Text mainText;
    [SerializeField] private GameObject gamePage;

    /// <summary>
    /// False while TypeSentence is running; KeepTalking ignores clicks until it becomes true again.
    /// </summary>
    private bool canClick = true;
    private int currentdialogue;
    private Dictionary<int, Dialogue> dialogues = new Dictionary<int, Dialogue>();

    private void Start()
    {
        dialogues.Add(0, new Dialogue("We have solved it."));
        dialogues.Add(1, new Dialogue("We believe in the power of happiness, even if they are gonna die soon."));
        dialogues.Add(2, new Dialogue("Do you see the prisoners? Waiting to be executed, miserably clinging for the last bit of his life."));
        dialogues.Add(3, new Dialogue("You need to give them happiness, before you have the right to execute them."));
        dialogues.Add(4, new Dialogue("It is a necessary good. It is a necessary evil."));
        dialogues.Add(5, new Dialogue("Do him a favor."));
        dialogues.Add(6, new Dialogue("Bring him to salvation."));
        dialogues.Add(7, new Dialogue("Make Them Laugh."));
        dialogues.Add(8, new Dialogue("Tutorial: (Gathering information via conversations. Fulfill their wishes by using items or meeting certain requirements. Execute prisoners with the gun. Any action consumes 1 turn. You have 10 turns per day and 7 days to complete the game. That gives you a total of 70 turns.)"));
    }

    public void BossIntro()
    {
        Greeting();
    }

    private void Greeting()
    {
        canClick = true;
        currentdialogue = 0;
        StartCoroutine(TypeSentence(dialogues[currentdialogue].message));
    }

    public void KeepTalking()
    {
        if (canClick)
        {
            // The keys run from 0 to 8, so once entry 8 has been shown, the next click closes the
            // scene instead of looking up a key that does not exist.
            if (currentdialogue < 8)
            {
                currentdialogue++;
                StartCoroutine(TypeSentence(dialogues[currentdialogue].message));
            }
            else
            {
                CloseThisScene();
            }
        }
    }

    /// <summary>
    /// Each character waits 0.025 s, so a 40-character line takes about one second before clicks
    /// are accepted again.
    /// </summary>
    IEnumerator TypeSentence(string sentence)
    {
        canClick = false;
        mainText.text = "";
        foreach (char s in sentence.ToCharArray())
        {
            mainText.text += s;
            SoundManager.Instance.SpeakAWord();
            yield return new WaitForSeconds(0.025f);
        }
        canClick = true;
        SoundManager.Instance.StopSpeak();
    }

    public void CloseThisScene()
    {
        this.gameObject.SetActive(false);
        gamePage.SetActive(true);
        manager.Instance.NewDay();
        SoundManager.Instance.StartBGM();
    }
}

public class Dialogue
{
    internal string message;
    public delegate void DelegateFunction();
    public DelegateFunction buttonCallBack;
    public Dialogue(string m)
    {
        message = m;
    }
    public Dialogue(string m, DelegateFunction d)
    {
        message = m;
        buttonCallBack = d;
    }
}
