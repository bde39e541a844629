/*
 * Pop-up text that grows by speed each frame until its x scale reaches 1, then shrinks to 0 and
 * destroys itself. Its color blends toward red while growing and back to yellow while shrinking.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class small_txt_script : MonoBehaviour
{
    RectTransform rect_transform;
    Text txt;
    [Range(0, 0.2f)]
    public float speed;
    bool growth = true;

    // Use this for initialization
    void Start()
    {
        this.rect_transform = (RectTransform)this.GetComponent(typeof(RectTransform));
        this.txt = (Text)this.GetComponent(typeof(Text));
        this.txt.color = Color.yellow;
    }

    // Update is called once per frame
    void Update()
    {
        // With speed 0.1 from scale 0, each phase takes ten frames. Each frame blends half the
        // remaining way toward the target color, and only the x scale decides the phase changes.
        if (this.rect_transform.localScale.x <= 1 &&
            this.growth) { this.increase(); if (this.rect_transform.localScale.x >= 1) this.growth = false; }
        if (this.rect_transform.localScale.x >= 0 &&
            !this.growth) { this.decrease(); if (this.rect_transform.localScale.x <= 0) Destroy(this.gameObject); }
    }

    public void increase()
    {
        this.rect_transform.localScale = new Vector3(this.rect_transform.localScale.x + this.speed, this.rect_transform.localScale.y + this.speed, this.rect_transform.localScale.z);
        this.txt.color = Color.Lerp(this.txt.color, Color.red, this.speed * 5);
    }

    public void decrease()
    {
        this.rect_transform.localScale = new Vector3(this.rect_transform.localScale.x - this.speed, this.rect_transform.localScale.y - this.speed, this.rect_transform.localScale.z);
        this.txt.color = Color.Lerp(this.txt.color, Color.yellow, this.speed * 5);
    }
}
