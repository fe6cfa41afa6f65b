/*
 * Fires colored bullets from a three-slot ammunition queue on player input and shows the queue on
 * three sprites. Each shot shifts the queue forward, draws a fresh random color for the last slot
 * and repaints the previews. It then spawns a bullet in the new front color and plays the firing
 * sound.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class CannonBehaviour : MonoBehaviour
{
    [SerializeField] private GameObject bullet;
    [SerializeField] private SpriteRenderer ammunition1;
    [SerializeField] private SpriteRenderer ammunition2;
    [SerializeField] private SpriteRenderer ammunition3;

    public ColorType[] ammunitionColors = new ColorType[3];

    private AudioSource audioSource;

    private void Start()
    {
        audioSource = GetComponent<AudioSource>();
        ammunitionColors[0] = RandomizeColor();
        ammunitionColors[1] = RandomizeColor();
        ammunitionColors[2] = RandomizeColor();
    }

    public void Shoot(InputAction.CallbackContext context)
    {
        // Only the started phase fires, so one press gives one shot.
        if (context.started)
        {
            // Reload runs first, so the bullet takes the color that sat in the second slot before
            // this shot.
            Reload();
            GameObject shot = Instantiate(bullet,transform.position,transform.rotation);
            shot.GetComponent<BulletBehaviour>().Color = ammunitionColors[0];
            ChangeColor(ammunitionColors[0], shot.GetComponent<SpriteRenderer>());

            PlaySound();
        }
    }

    private void Reload()
    {
        // The shift moves each slot one place forward, so a color drawn now reaches the front
        // after two more shots.
        ammunitionColors[0] = ammunitionColors[1];
        ammunitionColors[1] = ammunitionColors[2];
        ammunitionColors[2] = RandomizeColor();

        ChangeSpriteColor();
    }

    private void ChangeSpriteColor()
    {
        ChangeColor(ammunitionColors[0], ammunition1);
        ChangeColor(ammunitionColors[1], ammunition2);
        ChangeColor(ammunitionColors[2], ammunition3);
    }

    ColorType RandomizeColor()
    {
        // Random.Range with ints excludes 5, so each of the four colors is equally likely.
        switch (Random.Range(1, 5))
        {
            case 1: return ColorType.Red;
            case 2: return ColorType.Blue;
            case 3: return ColorType.Green;
            case 4: return ColorType.Yellow;
            default: return ColorType.Red;
        }
    }

    /// <summary>
    /// A color outside the four cases leaves the renderer's color unchanged.
    /// </summary>
    static void ChangeColor(ColorType ammunitionColor, SpriteRenderer ammunition)
    {
        switch (ammunitionColor)
        {
            case ColorType.Red:
                ammunition.color = Color.red;
                break;

            case ColorType.Blue:
                ammunition.color = Color.blue;
                break;

            case ColorType.Green:
                ammunition.color = Color.green;
                break;

            case ColorType.Yellow:
                ammunition.color = Color.yellow;
                break;
        }
    }

    public void PlaySound()
    {
        // The check lets the cannon fire without an AudioSource on its object.
        if (audioSource != null)
        {
            audioSource.Play();
        }
    }

    public void StopSound()
    {
        if (audioSource != null && audioSource.isPlaying)
        {
            audioSource.Stop();
        }
    }
}
