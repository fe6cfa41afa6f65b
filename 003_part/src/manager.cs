/*
 * Keeps the day, turn and sanity state for the game page and moves play between pages. NewDay runs
 * when the boss briefing closes: it refills the turns, shows the first prisoner and advances the
 * date. Each talk, gift or shot spends one turn, and an action tried with no turns left sends play
 * back to the boss page instead. Killing a prisoner who never laughed raises sanity. The game ends
 * when every prisoner is dead or the date passes maxDay, and it goes to the horror page when
 * sanity reaches 5.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class manager : Singleton<manager>
{
    [SerializeField] private int maxDay = 7;
    [SerializeField] private int currentDate = 1;
    [SerializeField] private int sanity;
    public Image sanityBar;
    [SerializeField] private GameObject HorrorPage;
    [SerializeField] private int remainingRound;
    [SerializeField] private int maxRound = 10;
    [SerializeField] private TMP_Text date;
    [SerializeField] private TMP_Text round;
    /// <summary>
    /// Array order must match each prisoner's id, because switching uses the id plus or minus one
    /// as the next index.
    /// </summary>
    [SerializeField] private prisoner[] prisoners;
    public prisoner currentPrisoner;
    [SerializeField] private Boss bossPage;
    [SerializeField] private GameObject gamePage;
    [SerializeField] private GameObject endPage;

    [SerializeField] private TMP_Text p_name;
    [SerializeField] private TMP_Text p_age;
    [SerializeField] private TMP_Text p_sex;
    [SerializeField] private TMP_Text p_occup;
    [SerializeField] private TMP_Text p_crime;
    [SerializeField] private TMP_Text textbox1;
    [SerializeField] private TMP_Text textbox2;

    /// <summary>
    /// The bar fills as sanity out of 5; for example, sanity 3 gives 0.6, and the fifth point
    /// triggers Ending2.
    /// </summary>
    public void AddSan()
    {
        sanity = sanity + 1;
        sanityBar.fillAmount = sanity / 5f;
        if (sanity >= 5)
        {
            Ending2();
        }
    }

    public void NewDay()
    {
        // Each new day lowers sanity by one, but this check keeps it from going below zero.
        if (sanity >= 1)
        {
            sanity = sanity - 1;
            sanityBar.fillAmount = sanity / 5f;
        }

        for (int i = 0; i < prisoners.Length; i++)
        {
            prisoners[i].gameObject.SetActive(false);
        }
        currentPrisoner = prisoners[0];
        prisoners[0].gameObject.SetActive(true);

        currentDate++;
        if (currentDate > maxDay)
        {
            Ending1();
        }
        remainingRound = maxRound;
        // For example, day 3 is shown as 19XX-1-3.
        date.text = "19XX-1-" + currentDate.ToString();
        round.text = remainingRound.ToString();
        p_name.text = currentPrisoner.p_name;
        p_age.text = currentPrisoner.p_age;
        p_sex.text = currentPrisoner.p_sex;
        p_occup.text = currentPrisoner.p_occup;
        p_crime.text = currentPrisoner.p_crime;
    }

    public void EndDay()
    {
        gamePage.gameObject.SetActive(false);
        // Only the page is activated here. Boss keeps its dialogue index, so once the briefing has
        // reached its last entry, the next KeepTalking call closes it and starts the next day.
        bossPage.gameObject.SetActive(true);
        textbox1.text = "";
        textbox2.text = "";
    }

    public void SwitchPrisonerRight()
    {
        // Wraps past the last index; for example, with six prisoners, id 5 moves to index 0.
        int newindex = currentPrisoner.id + 1;
        if (newindex > prisoners.Length - 1)
        {
            newindex = 0;
        }

        currentPrisoner = prisoners[newindex];
        for (int i = 0; i < prisoners.Length; i++)
        {
            prisoners[i].gameObject.SetActive(false);
        }
        currentPrisoner.gameObject.SetActive(true);
        p_name.text = currentPrisoner.p_name;
        p_age.text = currentPrisoner.p_age;
        p_sex.text = currentPrisoner.p_sex;
        p_occup.text = currentPrisoner.p_occup;
        p_crime.text = currentPrisoner.p_crime;

        textbox1.text = "";
        textbox2.text = "";
    }

    public void SwitchPrisonerLeft()
    {
        // Moving left from index 0 wraps to the last prisoner.
        int newindex = currentPrisoner.id - 1;
        if (newindex < 0)
        {
            newindex = prisoners.Length - 1;
        }

        currentPrisoner = prisoners[newindex];
        for (int i = 0; i < prisoners.Length; i++)
        {
            prisoners[i].gameObject.SetActive(false);
        }
        currentPrisoner.gameObject.SetActive(true);

        p_name.text = currentPrisoner.p_name;
        p_age.text = currentPrisoner.p_age;
        p_sex.text = currentPrisoner.p_sex;
        p_occup.text = currentPrisoner.p_occup;
        p_crime.text = currentPrisoner.p_crime;

        textbox1.text = "";
        textbox2.text = "";
    }

    public void KillCurrentPrisoner()
    {
        currentPrisoner.BeingDie();
        // Counted after BeingDie has run, so the prisoner just shot already has dead set.
        int count = 0;

        for (int i = 0; i < prisoners.Length; i++)
        {
            if (prisoners[i].dead)
            {
                count++;
            }
        }

        if (count == prisoners.Length)
        {
            EndGame();
        }
    }

    void EndGame()
    {
        gamePage.SetActive(false);
        endPage.gameObject.SetActive(true);
    }

    public void GiftCurrentPrisoner(int i)
    {
        // With no turns left the gift is not given; the day ends instead.
        if (remainingRound == 0)
        {
            EndDay();
        }
        else
        {
            remainingRound = remainingRound - 1;
            round.text = remainingRound.ToString();
            currentPrisoner.ReceiveGift(i);
        }
    }

    /// <summary>
    /// Returns whether the shot may go ahead, and pistol only fires when this returns true. For
    /// example, with 1 turn left it returns true and leaves 0, and the next action ends the day.
    /// </summary>
    public bool ShootCurrentPrisoner()
    {

        if (remainingRound == 0)
        {
            EndDay();
            return false;
        }

        remainingRound = remainingRound - 1;
        round.text = remainingRound.ToString();
        return true;

    }

    public bool TalkToCurrentPrisoner()
    {

        if (remainingRound == 0)
        {
            EndDay();
            return false;
        }

        remainingRound = remainingRound - 1;
        round.text = remainingRound.ToString();
        textbox2.text = "";
        return true;
    }

    private void Ending1()
    {
        EndGame();
    }

    private void Ending2()
    {
        gamePage.SetActive(false);
        HorrorPage.gameObject.SetActive(true);
        SoundManager.Instance.jumpScareSound();
    }
}
