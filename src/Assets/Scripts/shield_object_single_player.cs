/*
 * A shield that one side buys and keeps alive, also absorbing enemy rockets. The down or up
 * coroutine takes the first charge and sets index to 1 for "wallet_down" or 2 for "wallet_up".
 * Update then bills shield_price from that PlayerPrefs key each second and starts a fade once the
 * wallet can't pay. Each absorbed rocket wears down resistance, and a rocket at least as strong as
 * what remains also starts the fade.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class shield_object_single_player : MonoBehaviour
{
    public float shield_price;
    /// <summary>
    /// Remaining strength from 0 to 1; each absorbed rocket subtracts its force.
    /// </summary>
    [Range(0, 1)]
    public float resistance;
    private Text money_down_txt;
    private Text money_up_txt;

    private float starting_time;
    private int index;

    private float wallet_down;
    private float wallet_up;
    private GameObject @event;
    private GameObject explode;
    private GameObject cn;

    private float other_force;

    // Use this for initialization
    void Start()
    {
        // Finds EventSystem and Canvas by name and borrows rocket_control_single_player's wallet
        // texts, so those objects must exist when this starts.
        this.@event = GameObject.Find("EventSystem");
        this.money_down_txt = ((rocket_control_single_player)this.@event.GetComponent(typeof(rocket_control_single_player))).money_txt_down;
        this.money_up_txt = ((rocket_control_single_player)this.@event.GetComponent(typeof(rocket_control_single_player))).money_txt_up;
        this.cn = GameObject.Find("Canvas");
    }

    // Update is called once per frame
    void Update()
    {
        // Billing waits a full second after starting_time; an unaffordable bill starts the fade,
        // and the IsInvoking check keeps it from being scheduled twice.
        if (this.index == 1)
            if (Time.time - this.starting_time >= 1)
                if (PlayerPrefs.GetFloat("wallet_down") >= this.shield_price)
                {
                    this.starting_time = Time.time;
                    this.wallet_down = PlayerPrefs.GetFloat("wallet_down");
                    this.wallet_down -= this.shield_price;
                    this.money_down_txt.text = this.wallet_down.ToString("F2") + " B";
                    PlayerPrefs.SetFloat("wallet_down", this.wallet_down);
                    PlayerPrefs.Save();
                }
                else if (!this.IsInvoking("slow_destroy")) this.InvokeRepeating("slow_destroy", 0f, 0.1f);
        if (this.index == 2)
            if (Time.time - this.starting_time >= 1)
                if (PlayerPrefs.GetFloat("wallet_up") >= this.shield_price)
                {
                    this.starting_time = Time.time;
                    this.wallet_up = PlayerPrefs.GetFloat("wallet_up");
                    this.wallet_up -= this.shield_price;
                    this.money_up_txt.text = this.wallet_up.ToString("F2") + " B";
                    PlayerPrefs.SetFloat("wallet_up", this.wallet_up);
                    PlayerPrefs.Save();
                }
                else if (!this.IsInvoking("slow_destroy")) this.InvokeRepeating("slow_destroy", 0f, 0.1f);
    }

    /// <summary>
    /// After one frame, Start has run, so the wallet texts are set. The first fee is charged and
    /// starting_time is seeded from the caller before index turns on billing.
    /// </summary>
    IEnumerator down(float start_time)
    {
        yield return null;
        this.wallet_down = PlayerPrefs.GetFloat("wallet_down");
        this.wallet_down -= this.shield_price;
        this.starting_time = start_time;
        this.money_down_txt.text = this.wallet_down.ToString("F2") + " B";
        PlayerPrefs.SetFloat("wallet_down", this.wallet_down);
        PlayerPrefs.Save();
        this.index = 1;
    }

    /// <summary>
    /// Mirror of down for the top wallet, setting index 2.
    /// </summary>
    IEnumerator up(float start_time)
    {
        yield return null;
        this.wallet_up = PlayerPrefs.GetFloat("wallet_up");
        this.wallet_up -= this.shield_price;
        this.starting_time = start_time;
        this.money_up_txt.text = this.wallet_up.ToString("F2") + " B";
        PlayerPrefs.SetFloat("wallet_up", this.wallet_up);
        PlayerPrefs.Save();
        this.index = 2;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (this.gameObject.tag == "shield_down")
            if (other.gameObject.tag == "rocket_up")
                {
                // A rocket with force at most resistance is exploded and destroyed. Resistance
                // drops by that force unless force is at least resistance, which starts the fade
                // instead. With resistance 0.6, force 0.25 dies and leaves 0.35; then 0.4 passes
                // through and starts the fade, while exactly 0.35 would both die and start it.
                this.other_force = ((active_rocket)other.gameObject.GetComponent(typeof(active_rocket))).force;
                if (((active_rocket)other.gameObject.GetComponent(typeof(active_rocket))).force <= this.resistance) 
                {
                    this.explode = (GameObject)Instantiate(((active_rocket)other.gameObject.GetComponent(typeof(active_rocket))).explosion, other.gameObject.transform.position, other.gameObject.transform.rotation);
                    this.explode.transform.SetParent(this.cn.transform);
                    Destroy(other.gameObject);
                }
                    if (this.other_force >= this.resistance) this.InvokeRepeating("slow_destroy", 0f, 0.1f);
                    else this.resistance -= this.other_force;
            }
        // Same rules for a "shield_up" object hit by the player's "rocket_down" rockets.
        if (this.gameObject.tag == "shield_up")
            if (other.gameObject.tag == "rocket_down")
            {
                this.other_force = ((active_rocket)other.gameObject.GetComponent(typeof(active_rocket))).force;
                if (((active_rocket)other.gameObject.GetComponent(typeof(active_rocket))).force <= this.resistance) 
                {
                    this.explode = (GameObject)Instantiate(((active_rocket)other.gameObject.GetComponent(typeof(active_rocket))).explosion, other.gameObject.transform.position, other.gameObject.transform.rotation);
                    this.explode.transform.SetParent(this.cn.transform);
                    Destroy(other.gameObject);
                }
                    if (this.other_force >= this.resistance) this.InvokeRepeating("slow_destroy", 0f, 0.1f); 
                    else this.resistance -= this.other_force;
            }
    }

    /// <summary>
    /// Runs every 0.1 s of scaled time and lowers alpha by 0.005, so from full opacity the shield
    /// lasts about 200 calls, roughly 20 seconds.
    /// </summary>
    void slow_destroy()
    {
        this.GetComponent<Image>().color = new Color(this.GetComponent<Image>().color.r, this.GetComponent<Image>().color.g, this.GetComponent<Image>().color.b, this.GetComponent<Image>().color.a - 0.005f);
        if (this.GetComponent<Image>().color.a <= 0) Destroy(this.gameObject);
    }
}
