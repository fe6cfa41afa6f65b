/*
 * Scene-wide singleton that owns the sanity bar Image and the current prisoner that dialogue,
 * gifts and the pistol act on. NewDay and EndDay each advance GameManager.currentDay by one and
 * show or hide day objects from GameManager.Trivial. The two switch methods step currentPrisoner
 * through GameManager.Prisoners and reveal that prisoner's trivia objects. The dead flag set here
 * gates talking through TalkToCurrentPrisoner.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;

public class manager : Singleton<manager>
{
    [SerializeField]
    public Image sanityBar;
    /// <summary>
    /// Must be set before any switch, gift or talk call, since each of them dereferences it.
    /// </summary>
    public prisoner currentPrisoner;

    public void AddSan() 
    {
        // Image clamps fillAmount to the 0 to 1 range, so 0.98 plus 0.05 ends at 1.
        sanityBar.fillAmount += 0.05f;
    }

    public void NewDay() 
    {
        GameManager.Instance.currentDay += 1;
        var trivia = GameManager.Instance.Trivial;

        // Days 1 to 3 share the daily list; a null list counts as empty, so the loop is skipped.
        if (GameManager.Instance.currentDay <= 3) 
        {
            for (var i = 0; i < (trivia.daily == null ? 0 : trivia.daily.Count); i++)
            {
                trivia.daily[i].SetActive(true);
            }
        }
        else 
        {
            // Days 4 to 7 each show their own entry, and other values above 3 show nothing.
            switch (GameManager.Instance.currentDay) 
            {
                case 4:
                    trivia.days["4"].SetActive(true);
                    break;
                case 5:
                    trivia.days["5"].SetActive(true);
                    break;
                case 6:
                    trivia.days["6"].SetActive(true);
                    break;
                case 7:
                    trivia.days["7"].SetActive(true);
                    break;
            }
        }
        
    }

    public void EndDay() 
    {
        // After the increment, the object for the previous day is hidden: currentDay 4 becomes 5
        // and days["4"] goes inactive; values outside 5 to 8 hide nothing.
        GameManager.Instance.currentDay += 1;
        var trivia = GameManager.Instance.Trivial;

        switch (GameManager.Instance.currentDay) 
        {
            case 5:
                trivia.days["4"].SetActive(false);
                break;
            case 6:
                trivia.days["5"].SetActive(false);
                break;
            case 7:
                trivia.days["6"].SetActive(false);
                break;
            case 8:
                trivia.days["7"].SetActive(false);
                break;
        }
    }

    public void SwitchPrisonerRight() 
    {
        var trivia = GameManager.Instance.Trivial;

        // Uses the current id as the index of the next prisoner, so id 5 reads Prisoners[5]; id 13
        // wraps to index 0.
        if(currentPrisoner.id == 13) 
        {
            currentPrisoner = GameManager.Instance.Prisoners[0].GetComponent<prisoner>();
        }
        else 
        {
            currentPrisoner = GameManager.Instance.Prisoners[currentPrisoner.id].GetComponent<prisoner>();
        }

        // Only ids 1, 2, 5, 6, 9, 10, 13 and 14 reveal a character object and its map marker.
        if(currentPrisoner.id == 1) 
        {
            trivia.char1.SetActive(true);
            trivia.map_char1.SetActive(true);
        }

        if(currentPrisoner.id == 2) 
        {
            trivia.char2.SetActive(true);
            trivia.map_char2.SetActive(true);
        }

        if(currentPrisoner.id == 5) 
        {
            trivia.char5.SetActive(true);
            trivia.map_char5.SetActive(true);
        }

        if(currentPrisoner.id == 6) 
        {
            trivia.char6.SetActive(true);
            trivia.map_char6.SetActive(true);
        }

        if(currentPrisoner.id == 9) 
        {
            trivia.char9.SetActive(true);
            trivia.map_char9.SetActive(true);
        }

        if(currentPrisoner.id == 10) 
        {
            trivia.char10.SetActive(true);
            trivia.map_char10.SetActive(true);
        }

        if(currentPrisoner.id == 13) 
        {
            trivia.char13.SetActive(true);
            trivia.map_char13.SetActive(true);
        }

        if(currentPrisoner.id == 14) 
        {
            trivia.char14.SetActive(true);
            trivia.map_char14.SetActive(true);
        }
    }

    /// <summary>
    /// Steps back by using index id-2: id 6 gives index 4. id 2 is special-cased to index 4, and
    /// id 1 wraps to index 12.
    /// </summary>
    public void SwitchPrisonerLeft() 
    {
        var trivia = GameManager.Instance.Trivial;

        if(currentPrisoner.id == 2) 
        {
            currentPrisoner = GameManager.Instance.Prisoners[4].GetComponent<prisoner>();
        }
        else 
        {
            int zero = 0;
            var index =  zero == currentPrisoner.id-1 ? 12 : currentPrisoner.id-2;
            currentPrisoner = GameManager.Instance.Prisoners[index].GetComponent<prisoner>();
        }

        // Applies the same reveal rules as SwitchPrisonerRight to the prisoner just selected.
        if(currentPrisoner.id == 1) 
        {
            trivia.char1.SetActive(true);
            trivia.map_char1.SetActive(true);
        }

        if(currentPrisoner.id == 2) 
        {
            trivia.char2.SetActive(true);
            trivia.map_char2.SetActive(true);
        }

        if(currentPrisoner.id == 5) 
        {
            trivia.char5.SetActive(true);
            trivia.map_char5.SetActive(true);
        }

        if(currentPrisoner.id == 6) 
        {
            trivia.char6.SetActive(true);
            trivia.map_char6.SetActive(true);
        }

        if(currentPrisoner.id == 9) 
        {
            trivia.char9.SetActive(true);
            trivia.map_char9.SetActive(true);
        }

        if(currentPrisoner.id == 10) 
        {
            trivia.char10.SetActive(true);
            trivia.map_char10.SetActive(true);
        }

        if(currentPrisoner.id == 13) 
        {
            trivia.char13.SetActive(true);
            trivia.map_char13.SetActive(true);
        }

        if(currentPrisoner.id == 14) 
        {
            trivia.char14.SetActive(true);
            trivia.map_char14.SetActive(true);
        }
    }

    public void KillCurrentPrisoner()
    {
        // Once this is set, TalkToCurrentPrisoner returns false, so DialogueManager.PlayerTalk
        // stops starting this prisoner's talk.
        currentPrisoner.dead = true;
    }

    public void GiftCurrentPrisoner(int i) 
    {
        // Passes the gift index on unchanged; the prisoner subclasses shown reply at most to 0.
        currentPrisoner.ReceiveGift(i);
    }

    public bool ShootCurrentPrisoner() 
    {
        // Returns true for a living current prisoner and false once KillCurrentPrisoner has run.
        if(currentPrisoner.dead == false) 
        {
            return true;
        }
        return false;
    }

    public bool TalkToCurrentPrisoner() 
    {
        if(currentPrisoner.dead == false) 
        {
            return true;
        }
        return false;
    }
}
