/*
 * Base class for the prisoner scripts: it stores the id and descriptive fields, exposes four
 * virtual hooks with empty defaults, and supplies three note helpers keyed on id. BeingHappy and
 * BeingSurprised set a Notecard flag and then post a SANITY note for the ids they list, while
 * BeingDie posts one without touching Notecard. The subclasses call the helpers from their
 * conversation coroutines, and bloodEffect calls BeingDie.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;

public class prisoner : MonoBehaviour
{
    /// <summary>
    /// Compared against fixed values in the helpers here and in manager and pistol;
    /// manager.SwitchPrisonerRight also uses it as a Prisoners index.
    /// </summary>
    public int id;
    /// <summary>
    /// Set by manager.KillCurrentPrisoner and read by its talk and shoot checks.
    /// </summary>
    public bool dead;
    public bool laugh;
    public string p_name, p_age, p_sex, p_occup, p_crime;

    /// <summary>
    /// The empty defaults let a subclass skip hooks: HannibalCox has no TellHannibal override, so
    /// that call does nothing for it.
    /// </summary>
    public virtual void Speak(int i) {}
    public virtual void ReceiveGift(int i) {}
    public virtual void TellHannibal(int i) {}
    public virtual void DeadNote() {}

    /// <summary>
    /// Protected, unlike the other two helpers, so only subclasses can call it.
    /// </summary>
    protected void BeingHappy() 
    {
        Notecard.Instance.narrative_happen = true;
        var dn = new Note();
        // Ids 1, 2, 5, 6, 9, 10 and 13 have notes; 14 and any other id only get the flag set.
        if(this.id == 1) 
        {
            GameManager.Instance.SANITY("He smiles with the happiness...I indeed prefer his smile to his contorted faces.", dn);
        }
        else if(this.id == 2) 
        {
            GameManager.Instance.SANITY("You remind Hannibal of Doctor Chilton..he's so happy right now.", dn);
        }
        else if(this.id == 5) 
        {
            GameManager.Instance.SANITY("I am surprised by his open emotion. Even conceited Doctor Chilton receives only a haughty look.", dn);
        }
        else if(this.id == 6) 
        {
            GameManager.Instance.SANITY("Why am I even surprised at him? For such man, Hannibal wouldn't hold his guard.", dn);
        }
        else if(this.id == 9) 
        {
            GameManager.Instance.SANITY("I am a psychiatrist and man could at least conceal he's happy....I can't believe it.", dn);
        }
        else if(this.id == 10) 
        {
            GameManager.Instance.SANITY("His unconscious smile is genuine...I wonder how he looks when he has conceived me", dn);
        }
        else if(this.id == 13) 
        {
            GameManager.Instance.SANITY("I should put a sign outside my office saying \"Dangerous Mister Lecter inside\".", dn);
        }
    }

    public void BeingSurprised() 
    {
        Notecard.Instance.narrative_shocked = true;
        var dn = new Note();
        // The listed ids are 5, 6, 9, 10, 13 and 14; ids 1 and 2 set the flag but post nothing.
        if(this.id == 5) 
        {
            GameManager.Instance.SANITY("He feels weak. Panic itself doesn't mean the danger in here", dn);
        }
        else if(this.id == 6) 
        {
            GameManager.Instance.SANITY("What a weak man as Starling. He should follow my lead that if much stuffier but never panic man. ", dn);
        }
        else if(this.id == 9) 
        {
            GameManager.Instance.SANITY("See: This is a man can numbing his mouth with horseradish.", dn);
        }
        else if(this.id == 10) 
        {
            GameManager.Instance.SANITY("He's horrified. Why? It's too late. Too late.", dn);
        }
        else if(this.id == 13) 
        {
            GameManager.Instance.SANITY("The act itself is not repulsive: it's a fly digesting a bit of apple pie. Disease? All abstract. No reason to be afraid.", dn);
        }
        else if(this.id == 14) 
        {
            GameManager.Instance.SANITY("Seeing the dead is beautiful. The scent of impending death is like the finest aperitif.", dn);
        }
    }

    public void BeingDie() 
    {
        var dn = new Note();
        // No Notecard flag is set here; ids 1, 2, 5, 6, 9, 10, 13 and 14 each post one note, and
        // other ids post none.
        if(this.id == 1) 
        {
            GameManager.Instance.SANITY("I watch him die while I ejaculate. It is a strange consolation to know these men cannot eat me the way I eat them.", dn);
        }
        if(this.id == 2) 
        {
            GameManager.Instance.SANITY("A smile is the shortest distance between courage and stillness.", dn);
        }
        if(this.id == 5) 
        {
            GameManager.Instance.SANITY("Death is the final surrender of the soul.", dn);
        }
        if(this.id == 6) 
        {
            GameManager.Instance.SANITY("Death is an affirmation of identity. The mouth waits to eat. The eye waits to leer. The hungry rectum waits to suck.", dn);
        }
        if(this.id == 9) 
        {
            GameManager.Instance.SANITY("There comes a time in the affairs of men when you must take the bull by the tail and face the situation.", dn);
        }
        if(this.id == 10) 
        {
            GameManager.Instance.SANITY("Death is a matter of time, not quality. Death doesn’t desert you when you’ve lost your wit, or beauty, or youth.", dn);
        }
        if(this.id == 13) 
        {
            GameManager.Instance.SANITY("Although not incurable, there is no doubt that necrophilia is an extremely serious disorder.", dn);
        }
        if(this.id == 14) 
        {
            GameManager.Instance.SANITY("Seeing the dead is beautiful.", dn);
        }
    }
}
