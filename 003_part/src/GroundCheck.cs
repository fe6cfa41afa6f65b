using UnityEngine;

public class GroundCheck : MonoBehaviour
{
    [SerializeField]
    private LayerMask platformLayerMask;
    public bool isGrounded;

    private void OnTriggerStay2D(Collider2D collision){
        // Tests the object's layer bit against the mask, e.g. layer 8 is bit 256; another collider
        // reported later does not clear it.
        this.isGrounded = this.isGrounded || (collision != null) && (((1 << collision.gameObject.layer) & platformLayerMask) != 0);
    }

    private void OnTriggerExit2D(Collider2D collision){
        // Any collider leaving clears the flag until the next stay callback.
        this.isGrounded = false;
    }
}
