/*
 * Plays the start animation on three icon animators along with a gunshot sound. GotoIntroScene
 * later hides the front page and starts the intro typing.
 */
using UnityEngine;

public class opening : MonoBehaviour
{
    [SerializeField] private Animator iconAni;
    [SerializeField] private Animator iconBulletAni;
    [SerializeField] private Animator iconBloodAni;
    [SerializeField] private GameObject frontPage;
    [SerializeField] private intro introPage;

    public void StartButton()
    {
        iconAni.Play("start");
        iconBulletAni.Play("start");
        iconBloodAni.Play("start");
        SoundManager.Instance.FireGunSound();
    }

    public void GotoIntroScene()
    {
        frontPage.SetActive(false);
        introPage.StartIntro();
    }
}
