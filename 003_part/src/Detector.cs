using UnityEngine;

/// <summary>
/// dosto stays true while a collider with the tagging tag is inside the trigger.
/// </summary>
public class Detector : MonoBehaviour
{
    public bool dosto;
    public string tagging;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D other) {
        if (other.gameObject.CompareTag(tagging)) {
            dosto = true;
        }
    }

    private void OnTriggerExit2D(Collider2D other) {
        if (other.gameObject.CompareTag(tagging)) {
            // With several tagged colliders inside, any one of them leaving sets this to false.
            dosto = false;
        }
    }
}
