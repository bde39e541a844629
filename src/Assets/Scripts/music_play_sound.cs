using UnityEngine;

//Script that plays audio clip
[System.Serializable]
public class music_play_sound : MonoBehaviour
{
    //audio player
    private bool effects_bol;
    //Audio object
    public AudioSource music;
    public virtual void Start()
    {
        // A key that was never saved counts as 1, so music is on by default.
        if (PlayerPrefs.GetInt("music", 1) == 1) effects_bol = true;
        else effects_bol = false;
        //Play sound
        if (effects_bol)
        {
            // Enabling the source first is required, since a disabled AudioSource stays silent.
            music.enabled = true;//play sound
            music.Play();
        }
        else music.enabled = false;// Stop sound
    }
    public virtual void Update()
    {
    }
}
