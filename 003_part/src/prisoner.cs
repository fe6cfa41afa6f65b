/*
 * Base class for every prisoner. It holds the dossier strings that manager copies to the labels,
 * the dead and laugh flags, and the face sprites. Subclasses override Speak, ReceiveGift and
 * DeadNote with their own lines.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class prisoner : MonoBehaviour
{
    public int id;
    public bool dead = false;
    public bool laugh = false;
    public string p_name;
    public string p_age;
    public string p_sex;
    public string p_occup;
    public string p_crime;

    [SerializeField] private SpriteRenderer face;
    [SerializeField] private Sprite idle;
    [SerializeField] private Sprite angry;
    [SerializeField] private Sprite happy;
    [SerializeField] private Sprite sad;
    [SerializeField] private Sprite annoyed;
    [SerializeField] private Sprite surprised;
    [SerializeField] private Sprite die;

    private Dictionary<int, Dialogue> dialogues = new Dictionary<int, Dialogue>();

    public virtual void Speak(int i)
    {

    }

    public virtual void ReceiveGift(int i)
    {

    }
    public virtual void TellHannibal(int i)
    {

    }

    public virtual void DeadNote()
    {

    }

    private void BeingIdle()
    {
        face.sprite = idle;
    }

    private void BeingAngry()
    {
        face.sprite = angry;
    }

    /// <summary>
    /// Setting laugh here is what spares the player the sanity penalty in BeingDie.
    /// </summary>
    protected void BeingHappy()
    {
        face.sprite = happy;
        laugh = true;
    }

    private void BeingSad()
    {
        face.sprite = sad;
    }

    private void BeingAnnoyed()
    {
        face.sprite = annoyed;
    }

    public void BeingSurprised()
    {
        face.sprite = surprised;
    }

    /// <summary>
    /// Sanity goes up only if this prisoner never laughed. DeadNote runs before the die sprite and
    /// dead flag are set, and TellHannibal is passed this prisoner's id last.
    /// </summary>
    public void BeingDie()
    {
        if (!laugh)
        {
            SoundManager.Instance.SanSound();
            manager.Instance.AddSan();
        }
        DeadNote();
        face.sprite = die;
        dead = true;
        TellHannibal(this.id);
    }
}
