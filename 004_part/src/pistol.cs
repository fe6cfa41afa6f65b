/*
 * Handles the player's pistol through two flags on GameManager: Reload sets full and Empty sets
 * gunEmpty. Shoot either posts an empty-magazine note or, with full set, posts shot notes chosen
 * by day and current prisoner id and then clears both flags. Every Shoot first sets
 * Notecard.narrative_happen.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;

public class pistol : MonoBehaviour
{
    public void Shoot() 
    {
        Notecard.Instance.narrative_happen = true;
        // One Note is shared by every call in this Shoot, including both calls on day 1.
        var dn = new Note();

        // With full false nothing else changes, and the flags stay as they were.
        if(!GameManager.Instance.full) 
        {
            GameManager.Instance.PISTOL_EMPTY("Mr. "+ GameManager.Instance.Player.name +", the pistol magazine is already empty. Use this note to remind yourself to reload it in advanced. USE THIS NOTE", dn);
        }
        else 
        {
            // Day 1 posts only the two general notes, never the per-prisoner one.
            if(GameManager.Instance.currentDay == 1) 
            {
                GameManager.Instance.IDIOTD1("Shooting a criminal will result in abrupt downgrade of Sanity. Do *not* shoot them even if they are terrible criminals.", dn);
                GameManager.Instance.DEAD_NOTE("You fired! Use only this note to remind your self to take body and update the roster, there are other remind desk services. DO NOT FIRE PLEASE USE THIS NOTE", dn);
            }
            else 
            {
                GameManager.Instance.PISTOL_SHOOT("Take care of the criminal's body with the body service and update the roster. There are other remind desk services about roster update. USE THIS NOTE", dn);

                // Only ids 1, 2, 5, 6, 9, 10, 13 and 14 add a sanity note; other ids get just the
                // PISTOL_SHOOT note.
                if(manager.Instance.currentPrisoner.id == 1) 
                {
                    GameManager.Instance.SANITY("He is making it easy to dislike him. Doctor Chilton is an idiot who watches game shows.  Why am I responsible then for his death?", dn);
                }
                else if(manager.Instance.currentPrisoner.id == 2) 
                {
                    GameManager.Instance.SANITY("He was screaming before his eyeballs were on the floor. Sticky. I forgot to ask him from where he did get it.", dn);
                }
                else if(manager.Instance.currentPrisoner.id == 5) 
                {
                    GameManager.Instance.SANITY("He struggled as he died. His larynx weaken...I couldn't hear his voice but only moving of his lip.", dn);
                }
                else if(manager.Instance.currentPrisoner.id == 6) 
                {
                    GameManager.Instance.SANITY("I know little about guns. Then I see Starling at the Buffalo Bill’s basementwith nothing to use. Death wasn't what I expected.", dn);
                }
                else if(manager.Instance.currentPrisoner.id == 9) 
                {
                    GameManager.Instance.SANITY("His final thoughts must be ran to what he learned earlier.", dn);
                }
                else if(manager.Instance.currentPrisoner.id == 10) 
                {
                    GameManager.Instance.SANITY("The smile vanished. I'm indifferent..It's easier when we don't get along.", dn);
                }
                else if(manager.Instance.currentPrisoner.id == 13) 
                {
                    GameManager.Instance.SANITY("Little tail...flies coated with my sinuses. The body can be rotten but maintain heat for days.", dn);
                }
                else if(manager.Instance.currentPrisoner.id == 14) 
                {
                    GameManager.Instance.SANITY("The disease...and an abject poverty of enthusiasm...he's unable to close his eyelids and spider to nest on his eyeball.", dn);
                }
            }

            // Each shot needs a fresh Reload, because clearing full makes the next Shoot take the
            // empty branch.
            GameManager.Instance.gunEmpty = false;
            GameManager.Instance.full = false;
        }
    }
    public void Empty() 
    {
        // Empty only raises gunEmpty and leaves full untouched, so a later Shoot can still fire.
        GameManager.Instance.gunEmpty = true;
    }
    public void Reload () 
    {
        // Reload only sets full and leaves gunEmpty as it was.
        GameManager.Instance.full = true;
    }
}
