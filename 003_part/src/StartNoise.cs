/*
 * Keeps this component alive across scene loads and plays a one-shot clip each time the start
 * button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartNoise : MonoBehaviour
{
    [SerializeField] AudioSource source;
    [SerializeField] AudioClip clip;
    [SerializeField] Button startBtn;
    
    private void Start()
    {
        // Passing the component preserves its whole GameObject, which has to be a root object for
        // this to take effect.
        DontDestroyOnLoad(this);

        startBtn.onClick.AddListener(() =>
        {
            source.PlayOneShot(clip);
        });
    }

}
