/*
 * Gives the prisoner whose laugh depends on other executions. He only becomes happy once ids 3, 6
 * and 7 have all been passed to CheckLaugh, not through a gift. His extra hair, beard and Head
 * references let a gift change his look after he is dead. Lines are typed one character at a time
 * into mainText, and key 12 is shown instantly on death.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class HannibalCox : prisoner
{
    [SerializeField] private SpriteRenderer hair;
    [SerializeField] private SpriteRenderer beard;
    [SerializeField] private Button Head;

    [SerializeField] private TMP_Text mainText;
    private Dictionary<int, Dialogue> dialogues = new Dictionary<int, Dialogue>();

    /// <summary>
    /// Set by CheckLaugh and never cleared, so the order in which the three ids arrive does not
    /// matter.
    /// </summary>
    private bool JeffreyPearsonDead;
    private bool MartyCrawfordDead;
    private bool ToddCrawfordDead;
    void Start()
    {
        dialogues.Add(0, new Dialogue("Sometimes when you fight crimes, you have to use extreme measures. I must admit I took too far this time. I am sorry for the man I had killed and the original case's victim. I let the murderer get away."));
        dialogues.Add(1, new Dialogue("In fact, I do. I do have something that I really want to achieve before I die. Please finish my business. Execute Jeffrey Pearson, Marty Crawford and Todd Crawford before I die."));
        dialogues.Add(2, new Dialogue("..."));
        dialogues.Add(3, new Dialogue("..."));
        dialogues.Add(4, new Dialogue("He was a lazy sheriff to be honest. He was more like a liability when I handled cases."));
        dialogues.Add(5, new Dialogue("You know what I want."));
        dialogues.Add(6, new Dialogue("..."));
        dialogues.Add(7, new Dialogue("You know what I want."));
        dialogues.Add(8, new Dialogue("You know what I want."));
        dialogues.Add(9, new Dialogue("You know what I want."));
        dialogues.Add(10, new Dialogue("..."));
        dialogues.Add(11, new Dialogue("Good. Thank you. You know the funny thing is? I am always gonna die. So I might as well have some fun. Poor Jeffrey and Marty you killed, are really innocent. I know that because I personally framed them for improving my records. You should really look at yourself in the mirror right now. It is ridiculous. Hahaha. Ha. Huh. Heh heh heh. Haha."));
        dialogues.Add(12, new Dialogue("Heh... heh heh…"));
    }

    public override void DeadNote()
    {
        mainText.text = dialogues[12].message;
    }

    /// <summary>
    /// Stops any line still being typed, then types the entry for key i; keys outside 0 to 12
    /// throw.
    /// </summary>
    public override void Speak(int i)
    {
        StopAllCoroutines();
        StartCoroutine(TypeSentence(dialogues[i].message));
    }

    public override void ReceiveGift(int i)
    {
        StopAllCoroutines();
        // Gift 2 only has an effect on a dead Hannibal: it shows the surprised face, hides hair
        // and beard, and enables the Head button. The single & evaluates both sides, which changes
        // nothing here because neither side has side effects.
        if (i == 2 & this.dead)
        {
            BeingSurprised();
            hair.gameObject.SetActive(false);
            beard.gameObject.SetActive(false);
            Head.gameObject.SetActive(true);
        }
        else
            StartCoroutine(TypeSentence("It won't make me laugh..."));
    }

    IEnumerator TypeSentence(string sentence)
    {
        mainText.text = "";
        foreach (char s in sentence.ToCharArray())
        {
            mainText.text += s;
            SoundManager.Instance.SpeakAWord();
            yield return new WaitForSeconds(0.025f);
        }
        SoundManager.Instance.StopSpeak();
    }

    /// <summary>
    /// Marks id 3, 6 or 7 as dead and ignores any other id. Whichever of the three arrives last
    /// triggers BeingHappy. For example, after 6 and 7 have been passed, a call with 3 sets laugh;
    /// repeating an id already seen changes nothing.
    /// </summary>
    public void CheckLaugh(int i)
    {
        if (i == 3)
            ToddCrawfordDead = true;

        if (i == 6)
            JeffreyPearsonDead = true;

        if (i == 7)
            MartyCrawfordDead = true;

        if(ToddCrawfordDead && MartyCrawfordDead && JeffreyPearsonDead)
            BeingHappy();
    }
}
