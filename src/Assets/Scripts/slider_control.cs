/*
 * A cooldown bar that advances by speed_motion_slider each frame. When it reaches 1 it resets,
 * hides itself and re-enables the Collider2D on its parent's first child.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class slider_control : MonoBehaviour
{
    Slider slider;
    float speed_motion_slider;

    void Start()
    {
        this.slider = (Slider)this.GetComponent(typeof(Slider));
        this.slider.value += this.speed_motion_slider;
    }

    void Update()
    {
        // The step is per frame, not per second: a speed of 0.01 fills in about 100 frames.
        this.slider.value += this.speed_motion_slider;
        if (this.slider.value >= 1)
        {
            this.slider.value = 0f;
            this.slider.gameObject.SetActive(false);
            ((Collider2D)this.gameObject.transform.parent.GetChild(0).GetComponent(typeof(Collider2D))).enabled = true;
        }
    }

    public void set_speed(float i)
    {
        this.speed_motion_slider = i;
    }
}
