/*
 * Keeps the music and effects flags in PlayerPrefs in step with two toggles, where a toggle that
 * is on means the sound is off: a stored 1 shows the toggle off, and turning it on stores 0.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class sounds_settings : MonoBehaviour
{
    public Toggle music_toggle;
    public Toggle effects_toggle;

    // Use this for initialization
    void Start()
    {
        // A missing key counts as 1, so a fresh install starts with both sounds on and both
        // toggles off.
        if (PlayerPrefs.GetInt("music", 1) == 1) this.music_toggle.isOn = false; else this.music_toggle.isOn = true;
        if (PlayerPrefs.GetInt("effects", 1) == 1) this.effects_toggle.isOn = false; else this.effects_toggle.isOn = true;
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void music_change()
    {
        if (this.music_toggle.isOn)
        {
            PlayerPrefs.SetInt("music", 0);
            PlayerPrefs.Save();
        }
        else
        {
            PlayerPrefs.SetInt("music", 1);
            PlayerPrefs.Save();
        }
    }
    public void effects_change()
    {
        if (this.effects_toggle.isOn)
        {
            PlayerPrefs.SetInt("effects", 0);
            PlayerPrefs.Save();
        }
        else
        {
            PlayerPrefs.SetInt("effects", 1);
            PlayerPrefs.Save();
        }
    }
}
