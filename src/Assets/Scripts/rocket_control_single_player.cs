/*
 * Runs a two-sided rocket duel where the bottom side is driven by touch and the top side by a
 * coroutine that launches at random intervals. Each side has a wallet kept both in a field and in
 * PlayerPrefs under "wallet_down" or "wallet_up". The shield script in this document spends from
 * those same keys, so the fields are re-read from PlayerPrefs on key presses, and payouts add to
 * the stored value. Update handles touch steering and launching, then runs two timers that send
 * payout and growth messages to components on this object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class rocket_control_single_player : MonoBehaviour
{
    [Range(0, 10)]
    public float repair_value;
    /// <summary>
    /// Money earned per unit of population in each payout; see down_write for the rounding.
    /// </summary>
    [Range(0, 1)]
    public float increase_money;
    /// <summary>
    /// Population added to each open side every five seconds, passed as the popul_*_plus message
    /// argument.
    /// </summary>
    [Range(0, 0.1f)]
    public float increase_people;

    public GameObject rocket1;
    public GameObject rocket2;
    public GameObject rocket3;
    public GameObject bod_down_1;
    public GameObject bod_down_2;
    public GameObject bod_up_1;
    public GameObject bod_up_2;
    /// <summary>
    /// Rockets currently under control. The player can launch only while active_rocket1 is null,
    /// and a frame with no touches clears both.
    /// </summary>
    GameObject active_rocket1;
    GameObject active_rocket2;
    /// <summary>
    /// Prefabs that the next launch on each side will clone. choose_down and choose_up switch them,
    /// and their active_rocket component supplies the price and the cooldown refresh.
    /// </summary>
    GameObject choose_rocket1;
    GameObject choose_rocket2;
    Vector2 down_touch;
    Vector2 up_touch;
    private float vel2;
    private float vel1;
    RaycastHit2D hit;
    public Canvas cn;
    public float money;
    public AudioSource money_sound;

    private float wallet_down;
    private float wallet_up;
    float start_time_wallet;
    float start_time_popul;
    public GameObject game_over_down;
    public GameObject game_over_up;

    /// <summary>
    /// Screen point where the player's rocket was launched; controler1 keeps the rocket there and
    /// aims it from this point.
    /// </summary>
    Vector2 touch1;
    Vector2 computer_position;

    public GameObject button_rocket;

    bool tap1 = false;
    bool tap2 = false;

    public Touch[] touches;

    float price_rocket_type_1;
    float price_rocket_type_2;
    float price_rocket_type_3;

    public Text money_txt_down;
    public Text price_txt_down;
    public Text money_txt_up;
    public Text price_txt_up;

    public GameObject house;
    public GameObject shield;

    // Use this for initialization
    void Start()
    {
        StartCoroutine(computer());

        // Both sides begin with the first rocket type until a choose call changes it.
        choose_rocket1 = this.rocket1;
        choose_rocket2 = this.rocket1;

        wallet_down = this.money;
        wallet_up = this.money;
        start_time_wallet = Time.time;
        start_time_popul = Time.time;

        this.money_txt_down.text = this.wallet_down.ToString("F2") + " B";
        this.price_txt_down.text = ((active_rocket)this.choose_rocket1.GetComponent(typeof(active_rocket))).price.ToString("F2") + " B";
        // Seeding PlayerPrefs from the money field overwrites any wallet left from an earlier
        // session.
        PlayerPrefs.SetFloat("wallet_down", this.wallet_down);
        PlayerPrefs.Save();

        this.money_txt_up.text = this.wallet_up.ToString("F2") + " B";
        this.price_txt_up.text = ((active_rocket)this.choose_rocket2.GetComponent(typeof(active_rocket))).price.ToString("F2") + " B";
        PlayerPrefs.SetFloat("wallet_up", this.wallet_up);
        PlayerPrefs.Save();
        // Reads the effects flag written by sounds_settings; 1, the default when the key is unset,
        // means on.
        if (PlayerPrefs.GetInt("effects", 1) == 1) this.effects_bol = true; else this.effects_bol = false;
    }

    bool population_up_bol = true;
    bool population_down_bol = true;

    bool effects_bol;

    // Update is called once per frame
    void Update()
    {
        // Pulls both wallets back from PlayerPrefs on any key or button press. Spending done
        // directly on the stored values, such as shield upkeep, then counts in this frame's
        // affordability check.
        if (Input.anyKeyDown) { this.wallet_down = PlayerPrefs.GetFloat("wallet_down", this.wallet_down); this.wallet_up = PlayerPrefs.GetFloat("wallet_up", this.wallet_up); }
        activation_rocket();
        increase_wallet();
        increase_popul();
    }

    void activation_rocket()
    {
        // pause() sets timeScale to 0.001, not 0, so this threshold is what blocks input while
        // paused.
        if (Time.timeScale <= 0.1f) return;
        touches = Input.touches;

        // Only zero or one touch is handled; with two or more touches neither case runs and the
        // rockets keep their state.
        switch (Input.touchCount)
        {
            case 0:
                this.active_rocket1 = null;
                this.active_rocket2 = null;
                break;

            case 1:
                // A launch needs all of these together: the touch lies between the y positions of
                // bod_down_1 and bod_down_2, Input.anyKeyDown is true this frame, no rocket is in
                // hand, the wallet covers the chosen prefab's price, and the raycast hits a
                // collider tagged "amount".
                if (touches[0].position.y < this.bod_down_2.transform.position.y)
                {
                    if (touches[0].position.y > this.bod_down_1.transform.position.y)
                    {
                        if (Input.anyKeyDown)
                        {
                            if (this.active_rocket1 == null)
                                if (this.wallet_down >= ((active_rocket)this.choose_rocket1.GetComponent(typeof(active_rocket))).price)
                                {
                                    hit = Physics2D.Raycast(touches[0].position, Vector3.forward);
                                    if (hit.collider != null)
                                        if (hit.collider.gameObject.tag == "amount")
                                        {
                                            activ_rocket1(0);
                                            // The hit "amount" collider is disabled and its parent
                                            // gets a cooldown at the prefab's refresh speed, so it
                                            // can't launch again until re-enabled (slider_control
                                            // does that when its bar fills).
                                            this.start_slider(hit.collider.gameObject, ((active_rocket)this.choose_rocket1.GetComponent(typeof(active_rocket))).refresh);
                                        }

                                }
                        }
                    }
                }
                // Steering works anywhere in the lower half of the screen; a double tap releases
                // the rocket by clearing active_rocket1.
                if (touches[0].position.y < Screen.height / 2)
                {
                    if (touches[0].tapCount == 1)
                    {
                        if (this.active_rocket1 != null)
                        {
                            controler1(0);
                            this.active_rocket2 = null;
                        }
                    }
                    else this.active_rocket1 = null;
                }
                break;
        }
    }

    IEnumerator computer()
    {
        // WaitForSeconds uses scaled time, so at the pause timeScale of 0.001 the wait stretches a
        // thousandfold.
        yield return new WaitForSeconds(UnityEngine.Random.Range(1, 2.5f));
        computer_position = new Vector2(UnityEngine.Random.Range(bod_up_1.transform.position.x, bod_up_2.transform.position.x), UnityEngine.Random.Range(bod_up_1.transform.position.y, bod_up_2.transform.position.y));
        // Range(1, 3.999f) floored gives 1, 2 or 3, choosing choosen_up_1, _2 or _3. SendMessage
        // is synchronous, so with rocket_type_single_player the choose_up callback lands before
        // the price check below.
        button_rocket.SendMessage("choosen_up_" + Mathf.FloorToInt(UnityEngine.Random.Range(1, 3.999f)));
        if (this.wallet_up >= ((active_rocket)this.choose_rocket2.GetComponent(typeof(active_rocket))).price)
        {
            activ_rocket2(computer_position);
            this.house.SendMessage("repair_up_count", this.shield);
        }
        // Each run ends right after starting the next, which keeps the launch loop going.
        again();
    }

    void again()
    {
        StartCoroutine(computer());
    }

    public void choose_down(RocketTypeS rocketType)
    {
        switch (rocketType)
        {
            case RocketTypeS.rocket_type_1:
                this.choose_rocket1 = this.rocket1;
                break;
            case RocketTypeS.rocket_type_2:
                this.choose_rocket1 = this.rocket2;
                break;
            case RocketTypeS.rocket_type_3:
                this.choose_rocket1 = this.rocket3;
                break;
        }
    }

    public void choose_up(RocketTypeS rocketType)
    {
        switch (rocketType)
        {
            case RocketTypeS.rocket_type_1:
                this.choose_rocket2 = this.rocket1;
                break;
            case RocketTypeS.rocket_type_2:
                this.choose_rocket2 = this.rocket2;
                break;
            case RocketTypeS.rocket_type_3:
                this.choose_rocket2 = this.rocket3;
                break;
        }
    }

    void start_slider(GameObject amount, float refr)
    {
        ((Collider2D)amount.GetComponent(typeof(Collider2D))).enabled = false;
        amount.transform.parent.gameObject.SendMessage("start_slider", refr);
    }
    void activ_rocket1(int index)
    {
        // After reparenting, SetSiblingIndex(childCount - 5) leaves four canvas children after the
        // rocket, and later siblings draw on top of it.
        this.active_rocket1 = (GameObject)Instantiate(choose_rocket1, touches[index].position, Quaternion.Euler(0, 0, 0));

        this.active_rocket1.transform.SetParent(this.cn.transform);
        this.active_rocket1.transform.SetSiblingIndex(this.cn.transform.childCount - 5);

        // shield_object_single_player on a "shield_up" object reacts to this tag.
        this.active_rocket1.transform.tag = "rocket_down";
        this.active_rocket1.transform.localScale = Vector3.one;
        touch1 = touches[index].position;
        this.wallet_down -= ((active_rocket)this.choose_rocket1.GetComponent(typeof(active_rocket))).price;
        this.money_txt_down.text = this.wallet_down.ToString("F2") + " B";

        PlayerPrefs.SetFloat("wallet_down", this.wallet_down);
        PlayerPrefs.Save();
    }

    void controler1(int index)
    {
        // The rocket stays at the launch point and turns toward the finger. A drag within 5 pixels
        // on both axes keeps it upright. The 90 degree offset aligns the sprite's up axis with the
        // drag: (0, 100) gives 90 - 90 = 0, and (100, 0) gives -90, pointing right.
        Vector2 vel = touches[index].position - touch1;
        this.active_rocket1.transform.position = touch1;
        if (vel.x < 5 && vel.x > -5 && vel.y < 5 && vel.y > -5) this.active_rocket1.transform.rotation = Quaternion.Euler(0, 0, 0);
        else this.active_rocket1.transform.rotation = Quaternion.Euler(new Vector3(0, 0, Mathf.Atan2(vel.y, vel.x) * Mathf.Rad2Deg - 90));
    }

    void activ_rocket2(Vector2 position)
    {
        // Integer arguments pick the int overload, so the angle is a whole number from 140 to 219,
        // pointing the rocket roughly downward.
        this.active_rocket2 = (GameObject)Instantiate(choose_rocket2, position, Quaternion.Euler(0, 0, UnityEngine.Random.Range(140, 220)));

        this.active_rocket2.transform.SetParent(this.cn.transform);
        this.active_rocket2.transform.SetSiblingIndex(this.cn.transform.childCount - 5);

        this.active_rocket2.transform.tag = "rocket_up";
        this.active_rocket2.transform.localScale = Vector3.one;
        this.wallet_up -= ((active_rocket)this.choose_rocket2.GetComponent(typeof(active_rocket))).price;
        this.money_txt_up.text = this.wallet_up.ToString("F2") + " B";

        PlayerPrefs.SetFloat("wallet_up", this.wallet_up);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Time.time timers and the launch wait slow down under 0.001 instead of stopping.
    /// </summary>
    public void pause() { Time.timeScale = 0.001f; }
    public void play() { Time.timeScale = 1; }

    void increase_wallet()
    {
        // Every three seconds of scaled time, both payout messages go to components on this
        // GameObject, with it as the argument.
        if (Time.time - start_time_wallet > 3)
        {
            start_time_wallet = Time.time;
            this.SendMessage("popul_up_sent", this.gameObject);
            this.SendMessage("popul_down_sent", this.gameObject);
        }
    }

    public void set_population_down_bol(bool status) { population_down_bol = status; }
    public void set_population_up_bol(bool status) { population_up_bol = status; }

    /// <summary>
    /// Adds population times increase_money, truncated to cents. Population 12.345 and
    /// increase_money 0.5 give 6.1725, times 100 is 617.25, floored to 617, so 6.17 is added. It
    /// starts from PlayerPrefs so shield charges already taken are kept; a missing key reads as 0.
    /// </summary>
    public void down_write(float population_down)
    {
        float wallet = PlayerPrefs.GetFloat("wallet_down");
        wallet += Mathf.Floor(population_down * increase_money * 100) / 100;

        this.money_txt_down.text = wallet.ToString("F2") + " B";
        PlayerPrefs.SetFloat("wallet_down", wallet);
        PlayerPrefs.Save();
        this.wallet_down = wallet;
    }
    public void up_write(float population_up)
    {
        float wallet = PlayerPrefs.GetFloat("wallet_up");
        wallet += Mathf.Floor(population_up * increase_money * 100) / 100;

        this.money_txt_up.text = wallet.ToString("F2") + " B";
        PlayerPrefs.SetFloat("wallet_up", wallet);
        PlayerPrefs.Save();
        this.wallet_up = wallet;
    }

    void increase_popul()
    {
        // Every five seconds, increase_people is added to each side whose population gate is still
        // open.
        if (Time.time - start_time_popul > 5)
        {
            start_time_popul = Time.time;
            if (this.population_up_bol) this.SendMessage("popul_up_plus", this.increase_people);
            if (this.population_down_bol) this.SendMessage("popul_down_plus", this.increase_people);

        }
    }
}
