using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class animation_smoke : MonoBehaviour
{
    public Texture[] smoke_animations;
    //Image contain animations
    private RawImage raw;
    //Count speed
    private int i;
    //Number of texture in array smoke
    private int index;
    //Set variables
    public virtual void Start()
    {
        raw = (RawImage)(gameObject.GetComponent(typeof(RawImage)));
        // Repeats every 0.1 s from the first frame, which is 10 textures per second.
        InvokeRepeating("animation", 0, 0.1f); //Animation play command
    }
    public virtual void Update()
    {
    }
    /// <summary>
	/// Plays the animation by changing last amount of image with new image
    /// </summary>
    public virtual void animation()
    {
        // Modulo loops the textures: with 4 textures, i = 5 shows index 1. The array must not be
        // empty, because a zero length makes the modulo throw.
        index = i % smoke_animations.Length;  //Divide array to number of parts by number of items in array -> we get number of actual items in array
        raw.texture = smoke_animations[index];
        //Go to next texture
        i++;
    }
}
