using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UniRx;

public class opening : MonoBehaviour
{
    public void StartButton() 
    {
        // Advances the stage immediately.
        GameManager.Instance.OnNextStageButtonClick();
    }
    public void GotoIntroScene() 
    {
        IEnumerator nextScene(string sentence) 
        {
            // The stage advances first, and the following wait delays nothing.
            GameManager.Instance.OnNextStageButtonClick();
            yield return new WaitForSeconds(1);
        }

        StartCoroutine(nextScene(""));
    }
}
