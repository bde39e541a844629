using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

//CONMUNICATE WITH: rocket.js
//GENERAL script for each house
[System.Serializable]
public class house : MonoBehaviour
{
    //Public value, the value about __Type of house__
    public PopulationGroup houseType;
    //Get imae from components
    private Image image;
    //Maximum capacity of people
    public float population_count;
    //Functions command in api
    private population _event;
    //Text object
    private GameObject small_txt_object;
    /// <summary>
    /// Set on each hit before impact runs. Damage texts and explosions are placed here.
    /// </summary>
    private Vector3 position_collision;
    private GameObject cn;
    //Height about how much people die
    public GameObject small_txt;
    private GameObject explosion_prefab;
    private GameObject expl;
    //Value that says how many point is filled after repair
    private float repair_value;
    //Enable loading
    private bool end_down = true;
    /// <summary>
    /// Both flags start true and are cleared by any surviving base during test_end, which resets
    /// them afterwards.
    /// </summary>
    private bool end_up = true;
    //Load objects
    private GameObject game_over_down;
    private GameObject game_over_up;
    public Text cash_txt;
    public GameObject smoke_animation;
    //Automatic reparing
    public Slider slider;
    //Start
    public virtual void Start()
    {
        image = (Image)(gameObject.GetComponent(typeof(Image)));
        // The EventSystem object also carries rocket_control, which Start reads below.
        _event = (population)GameObject.Find("EventSystem").GetComponent(typeof(population));
        cn = GameObject.Find("Canvas");
        //Get factors of population
        starting_population();
        //Set variables about game_over screen
        repair_value = ((rocket_control)((_event).GetComponent(typeof(rocket_control)))).repair_value;
        game_over_down = ((rocket_control)((_event).GetComponent(typeof(rocket_control)))).game_over_down;
        game_over_up = ((rocket_control)((_event).GetComponent(typeof(rocket_control)))).game_over_up;
    }
    public virtual void Update()
    {
    }
    //Methods communicte with rocket.js
    /// <summary>
    /// repair value concrete house.
    /// </summary>
    /// <param name="home">house image object</param>
    public virtual void repair_concrete_house(Image home)
    {
        // Fill is clamped to 1: 0.9 plus a repair of 0.25 gives 1.
        home.fillAmount += repair_value;
        if (home.fillAmount > 1) home.fillAmount = 1;
        //Change color of house
        ((Image)home.gameObject.transform.GetChild(0).GetComponent(typeof(Image))).color = Color.Lerp(((Image)home.gameObject.transform.GetChild(0).GetComponent(typeof(Image))).color, Color.white, repair_value * 2);
        // Set population base on percent how is house broken
        if ((((house)home.gameObject.GetComponent(typeof(house))).houseType == PopulationGroup.House_50) && (((house)home.gameObject.GetComponent(typeof(house))).population_count > (_event.ak / 12f))) ((house)home.gameObject.GetComponent(typeof(house))).population_count = _event.ak / 12f;
        // As with House_50 above, a repair only lowers population_count to the type's cap (ak / 6
        // here, ak / 4 below). It never adds people.
        if ((((house)home.gameObject.GetComponent(typeof(house))).houseType == PopulationGroup.House_100) && (((house)home.gameObject.GetComponent(typeof(house))).population_count > (_event.ak / 6f))) ((house)home.gameObject.GetComponent(typeof(house))).population_count = _event.ak / 6f;
        if ((((house)home.gameObject.GetComponent(typeof(house))).houseType == PopulationGroup.House_200) && (((house)home.gameObject.GetComponent(typeof(house))).population_count > (_event.ak / 4f))) ((house)home.gameObject.GetComponent(typeof(house))).population_count = _event.ak / 4f;
    }
    //For all house calls us this command when bottom bar is pressed
    public virtual void repair_down()
    {
        // The check is strict, so a wallet exactly equal to the price cannot repair. A missing key
        // counts as 0.
        if (PlayerPrefs.GetFloat("wallet_down", 0) > _event.repair_price)
        {
            Image[] images = (Image[])Object.FindObjectsOfType(typeof(Image));
            bool repaired = false;
            for (int q = 0; q < images.Length; q++)
            {
                // Only partly damaged houses qualify: destroyed ones (fill 0) and full ones are
                // skipped. The first match wins, in FindObjectsOfType order.
                if (images[q].gameObject.tag == "red_zone_down_base" && !(images[q].fillAmount <= 0) && !(images[q].fillAmount >= 1))
                {
                    repaired = true;
                    repair_concrete_house(images[q]);
                    // The price is charged for the one repaired house and saved at once, so it
                    // persists between sessions.
                    PlayerPrefs.SetFloat("wallet_down", PlayerPrefs.GetFloat("wallet_down", 0) - _event.repair_price);
                    PlayerPrefs.Save();
                    cash_txt.text = (PlayerPrefs.GetFloat("wallet_down")).ToString("F2") + " B";
                    (_event).gameObject.SendMessage("set_population_down_bol", true);
                }
                // Stops after one repair, so each press fixes one house.
                if (repaired) break;
            }
            // If any down base is still below full, this sends false after the true above. True
            // stands only when every down house is full.
            for (int w = 0; w < images.Length; w++)
            {
                if (images[w].gameObject.tag == "red_zone_down_base" && !(images[w].fillAmount >= 1)) _event.gameObject.SendMessage("set_population_down_bol", false);
            }
        }
    }
    //Check collision
    public virtual void OnTriggerEnter2D(Collider2D other)
    {
        //Get position of collision
        position_collision = (other).gameObject.transform.position;
        //Enable collider of house and not destroy house
        impact((((active_rocket)(other).gameObject.GetComponent(typeof(active_rocket))).force), other);
        // Runs after impact so fill amounts already include this hit.
        StartCoroutine(test_end());
    }
    //Check if all houses of one side are destroyed and show game over screen
    public virtual IEnumerator test_end()
    {
        Image[] images = (Image[])Object.FindObjectsOfType(typeof(Image));
        for (int j = 0; j < images.Length; j++)
        {
            // A single base with fill above 0 keeps its side alive.
            if (images[j].gameObject.tag == "red_zone_down_base" && !(images[j].fillAmount <= 0)) end_down = false;
            if (images[j].gameObject.tag == "red_zone_up_base" && !(images[j].fillAmount <= 0)) end_up = false;
        }
        if (end_down || end_up)
        {
            //Destroy all rockets in the air
            Image[] rockets = (Image[])Object.FindObjectsOfType(typeof(Image));
            for (int l = 0; l < rockets.Length; l++)
            {
                if (((rockets[l]).gameObject.tag == "rocket_down") || ((rockets[l]).gameObject.tag == "rocket_up"))
                {
                    GameObject rocket_explosion = ((active_rocket)(rockets[l]).gameObject.GetComponent(typeof(active_rocket))).explosion;
                    GameObject explosion_object = (GameObject)Object.Instantiate(rocket_explosion, (rockets[l]).gameObject.transform.position, (rockets[l]).gameObject.transform.rotation);
                    explosion_object.transform.SetParent(cn.transform);
                    explosion_object.transform.SetSiblingIndex(cn.transform.childCount - 5);
                    Object.Destroy((rockets[l]).gameObject);
                }
            }
        }
        if (end_down)
        {
            // The 1.5 s wait runs at the current time scale. A scale of 0.001 then nearly freezes
            // play. level_load.menu restores it to 1.
            yield return new WaitForSeconds(1.5f);
            game_over_down.SetActive(true);
            Time.timeScale = 0.001f;
        }
        if (end_up)
        {
            yield return new WaitForSeconds(1.5f);
            game_over_up.SetActive(true);
            Time.timeScale = 0.001f;
        }
        // Reset so the next call starts from "all destroyed" again.
        end_down = true;
        end_up = true;
    }
    /// <summary>
    /// //For all house calls us this command when bottom bar is pressed
    /// </summary>
    public virtual void repair_up()
    {
        // Mirrors repair_down for the upper side, using wallet_up and set_population_up_bol.
        if (PlayerPrefs.GetFloat("wallet_up", 0) > _event.repair_price)
        {
            //Get all objects of image components
            Image[] images_up = (Image[])Object.FindObjectsOfType(typeof(Image));
            bool repaired_up = false;
            for (int qa = 0; qa < images_up.Length; qa++)
            {
                if (images_up[qa].gameObject.tag == "red_zone_up_base" && !(images_up[qa].fillAmount <= 0) && !(images_up[qa].fillAmount >= 1))
                {
                    repaired_up = true;
                    repair_concrete_house(images_up[qa]);
                    PlayerPrefs.SetFloat("wallet_up", PlayerPrefs.GetFloat("wallet_up", 0) - _event.repair_price);
                    PlayerPrefs.Save();
                    cash_txt.text = (PlayerPrefs.GetFloat("wallet_up")).ToString("F2") + " B";
                    (_event).gameObject.SendMessage("set_population_up_bol", true);
                }
                if (repaired_up) break;
            }
            for (int wa = 0; wa < images_up.Length; wa++)
            {
                if (images_up[wa].gameObject.tag == "red_zone_up_base" && !(images_up[wa].fillAmount >= 1)) _event.gameObject.SendMessage("set_population_up_bol", false);
            }
        }
    }
    //EXECUTE - methods execute when invoke collision
    /// <summary>
    /// /Collision of rocket and house
    /// </summary>
    /// <param name="force">Force of rocket</param>
    /// <param name="other">Collided object</param>
    public virtual void impact(float force, Collider2D other)
    {
        //half of force
        force /= 2;
        // Force is halved before damage: a rocket force of 2 does 1.
        change_color(force, other);
    }
    //Get percent(Factor) of population that can be on
    public virtual void starting_population()
    {
        // The share of ak depends on type: with ak 120, House_50 gets 10, House_100 gets 20 and
        // House_200 gets 30. Other types keep the inspector value.
        if (houseType == PopulationGroup.House_50) population_count = _event.ak / 12f;
        else if (houseType == PopulationGroup.House_100) population_count = _event.ak / 6f;
        else if (houseType == PopulationGroup.House_200) population_count = _event.ak / 4f;
    }
    //EXECUTE
    /// <summary>
    /// Method checks how is object image tag alligned with correct side_population
    /// </summary>
    /// <param name="force">Force of rocket</param>
    /// <param name="other">Coolided object</param>
    public virtual void change_color(float force, Collider2D other)
    {
        // Fill loss is the halved force divided by 1, 2 or 3 by type, while population loss uses
        // the whole halved force. A rocket force of 1.2 gives 0.6, so a House_200 loses 0.2 fill
        // and 0.6 population.
        if (houseType == PopulationGroup.House_50)
        {
            // Only rockets from the opposite side do anything. Any other rocket passes through
            // without being destroyed.
            if ((image.gameObject.tag == "red_zone_up_base") && (((other).gameObject.tag == "rocket_down"))) collision_up(force, force, other);
            else if ((image.gameObject.tag == "red_zone_down_base") && (((other).gameObject.tag == "rocket_up"))) collision_down(force, force, other);
        }
        else if (houseType == PopulationGroup.House_100)
        {
            if ((image.gameObject.tag == "red_zone_up_base") && (((other).gameObject.tag == "rocket_down"))) collision_up(force / 2f, force, other);
            else if ((image.gameObject.tag == "red_zone_down_base") && (((other).gameObject.tag == "rocket_up"))) collision_down(force / 2f, force, other);
        }
        else if (houseType == PopulationGroup.House_200)
        {
            if ((image.gameObject.tag == "red_zone_up_base") && (((other).gameObject.tag == "rocket_down"))) collision_up(force / 3f, force, other);
            else if ((image.gameObject.tag == "red_zone_down_base") && (((other).gameObject.tag == "rocket_up"))) collision_down(force / 3f, force, other);
        }
    }
    //EXECUTE
    /// <summary>
    /// Method for down collison - if rocket hit the border down zone
    /// </summary>
    /// <param name="force_amount">Force amount from forc value</param>
    /// <param name="force">Force rocket</param>
    /// <param name="other">Coolided object</param>
    public virtual void collision_down(float force_amount, float force, Collider2D other)
    {
        // When a hit exceeds the remaining population, force is cut to what is left. Example:
        // population 0.3, force 0.5, shown as -0.30. Colliders are then disabled so the house
        // takes no further hits.
        if ((force - population_count) > 0)
        {
            //limit force to remaining population
            force = population_count;
            //Disable colliders
            ((Collider2D)((gameObject).GetComponent(typeof(Collider2D)))).enabled = false;
            ((Collider2D)((((gameObject).transform.GetChild(0)).gameObject).GetComponent(typeof(Collider2D)))).enabled = false;
            //Show smoke animation
            GameObject smoke = (GameObject)Object.Instantiate(smoke_animation, (gameObject).gameObject.transform.position, (gameObject).gameObject.transform.rotation);
            (smoke).transform.SetParent(cn.transform);
            (smoke).transform.localScale = Vector3.one;
            // Takes the whole remaining fill so the bar reaches exactly 0, which test_end and the
            // repair loops treat as destroyed.
            force_amount = image.fillAmount;
        }
        // With no population left, nothing is deducted or shown, but the rocket is still destroyed
        // below.
        if (population_count > 0)
        {
            explosion_prefab = ((active_rocket)(other).gameObject.GetComponent(typeof(active_rocket))).explosion;
            //set text object special
            small_txt_object = (GameObject)Object.Instantiate(small_txt, position_collision, Quaternion.Euler(0, 0, 0));
            small_txt_object.transform.SetParent(cn.transform);
            ((Text)(small_txt_object.GetComponent(typeof(Text)))).text = "-" + (force).ToString("F2") + " M";
            expl = (GameObject)Object.Instantiate(explosion_prefab, position_collision, Quaternion.Euler(0, 0, 0));
            expl.transform.SetParent(cn.transform);
            // The Lerp factor is force, so a force of 1 or more turns the child fully red.
            image.fillAmount -= force_amount;
            ((Image)image.gameObject.transform.GetChild(0).GetComponent(typeof(Image))).color = Color.Lerp(((Image)image.gameObject.transform.GetChild(0).GetComponent(typeof(Image))).color, Color.red, force);
            (_event).gameObject.SendMessage("set_population_down_bol", false);
            // The house and the event's total drop by the same clamped amount.
            population_count -= force;
            (_event).gameObject.SendMessage("popul_down_minus", force);
        }
        // The rocket is always destroyed once it reaches the matching branch, whether or not
        // damage was applied.
        Object.Destroy(other.gameObject);
    }
    //EXECUTE
    /// <summary>
    /// Method for up collison - if rocket hit the border up zone
    /// </summary>
    /// <param name="force_amount">Force amount</param>
    /// <param name="force">Force</param>
    /// <param name="other">Rocket object</param>
    public virtual void collision_up(float force_amount, float force, Collider2D other)
    {
        // Same clamping, collider shutdown and full drain as collision_down.
        if ((force - population_count) > 0)
        {
            //limit force to remaining population
            force = population_count;
            //Disable
            ((Collider2D)((gameObject).GetComponent(typeof(Collider2D)))).enabled = false;
            ((Collider2D)((((gameObject).transform.GetChild(0)).gameObject).GetComponent(typeof(Collider2D)))).enabled = false;
            GameObject smoke = (GameObject)Object.Instantiate(smoke_animation, (gameObject).gameObject.transform.position, (gameObject).gameObject.transform.rotation);
            (smoke).transform.SetParent(cn.transform);
            (smoke).transform.localScale = Vector3.one;
            force_amount = image.fillAmount;
        }
        if (population_count <= 0) population_count -= force;
        else
        {
            explosion_prefab = ((active_rocket)(other).gameObject.GetComponent(typeof(active_rocket))).explosion;
            //small text
            small_txt_object = (GameObject)Object.Instantiate(small_txt, position_collision, Quaternion.Euler(0, 0, 180));
            small_txt_object.transform.SetParent(cn.transform);
            ((Text)(small_txt_object.GetComponent(typeof(Text)))).text = "-" + (force).ToString("F2") + " M";
            expl = (GameObject)Object.Instantiate(explosion_prefab, position_collision, Quaternion.Euler(0, 0, 180));
            expl.transform.SetParent(cn.transform);
            (_event).gameObject.SendMessage("set_population_up_bol", false);
            image.fillAmount -= force_amount;
            ((Image)image.gameObject.transform.GetChild(0).GetComponent(typeof(Image))).color = Color.Lerp(((Image)image.gameObject.transform.GetChild(0).GetComponent(typeof(Image))).color, Color.red, force);
            population_count -= force;
            (_event).gameObject.SendMessage("popul_up_minus", force);
        }
        // The rocket is always destroyed here, as in collision_down.
        Object.Destroy(other.gameObject);
    }
    //EXECUTE
    /// <summary>
    /// Method that start slider with repairing time
    /// </summary>
    /// <param name="refr">Refresh time for slider corutine</param>
    public virtual void start_slider(float refr)
    {
        (slider).gameObject.SetActive(true);
        (slider).SendMessage("set_speed", refr);
    }
}
