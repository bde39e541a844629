using UnityEngine;
using UnityEngine.UI;

//COMMUNICATE WITH: main_camera.js
// Script with animation and effects in time and plays only once
[System.Serializable]
public class explosion : MonoBehaviour
{
    public Texture[] explosion_animation;
    //Image contain animations
    private RawImage raw;
    //Count speed
    private int i;
    private bool effects_bol;
    //Audio clip
    public AudioSource explosion_sound;
    //Set variables
    public virtual void Start()
    {
        raw = (RawImage)(gameObject.GetComponent(typeof(RawImage)));
        // A key that was never saved counts as 1, so effects are on by default.
        if (PlayerPrefs.GetInt("effects", 1) == 1) effects_bol = true;
        else effects_bol = false;
        // Advances 20 frames per second.
        InvokeRepeating("animation", 0, 0.05f); //Animation play command
        if (effects_bol) explosion_sound.Play();
    }
    public virtual void Update()
    {
    }
    //Method animation
    public virtual void animation()
    {
        //Enable texture
        if (((RawImage)gameObject.GetComponent(typeof(RawImage))).enabled)
        {
            // Frames advance only while the image is enabled. Once it is hidden, i stops growing
            // and the index stays within the array.
            raw.texture = explosion_animation[i];
            i++;
        }
        //Dsiable if last animation
        if (i == (explosion_animation.Length - 1)) ((RawImage)gameObject.GetComponent(typeof(RawImage))).enabled = false;
        // With sound on, the object lives until the clip ends, even after the frames are hidden.
        // With sound off, it goes when i reaches the last index.
        if (effects_bol)
        {
            //destroy object when refresh is finish - audio list is over, and clip ended
            if (!explosion_sound.isPlaying) Object.Destroy(gameObject);
        }
        else
        {
            if (i == (explosion_animation.Length - 1)) Object.Destroy(gameObject);
        }
    }
}
