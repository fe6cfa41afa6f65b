/*
 * Two scene hooks: StartIntro shows the child named main after three seconds, and GotoGameScene
 * asks GameManager for the next stage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UniRx;

public class intro : MonoBehaviour
{
    public void StartIntro() 
    {
        IEnumerator StartSentence(string sentence) 
        {
            yield return new WaitForSeconds(3);
            // transform.Find with a plain name searches direct children only; if none is called
            // main, this line throws.
            this.transform.Find("main").gameObject.SetActive(true);
        }

        StartCoroutine(StartSentence(""));
    }

    public void GotoGameScene() 
    {
        IEnumerator nextScene(string sentence) 
        {
            // The stage request runs at once; the one-second wait after it delays nothing.
            GameManager.Instance.OnNextStageButtonClick();
            yield return new WaitForSeconds(1);
        }

        StartCoroutine(nextScene(""));
    }
}
