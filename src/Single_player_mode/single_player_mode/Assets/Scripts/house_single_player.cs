/*
 * Runs one house on either side of the board: it holds the house's population, takes damage from
 * opposing rockets, spends its side's PlayerPrefs wallet on repairs and checks whether a side is
 * finished. Start reads the population base, repair amount and game-over panels from components on
 * the EventSystem object, so hits and repairs depend on it having run. A hit goes from
 * OnTriggerEnter2D through impact and change_color into collision_up or collision_down, which
 * lower the fill bar and population and report the loss to the EventSystem by SendMessage. After
 * each hit, test_end checks for a side with no house left. Houses and rockets are found by tag
 * among every Image in the scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class house_single_player : MonoBehaviour
{
	/// <summary>
	/// Sets both the starting population share and the divisor applied to fill damage.
	/// </summary>
	public PopulationGroupS houseType;
	private Image image;
	/// <summary>
	/// Starts at ak/12, ak/6 or ak/4 for House_50, House_100 or House_200. Hits lower it; repairs
	/// only cap it back at that starting share and never raise it.
	/// </summary>
	public float population_count;
	private population Event;
	private GameObject small_txt_object;
	/// <summary>
	/// Set on each trigger entry, so the loss text and explosion appear where the rocket struck,
	/// not at the house centre.
	/// </summary>
	private Vector3 position_collision;
	private GameObject cn;
	public GameObject small_txt;
	private GameObject explosion_prefab;
	private GameObject expl;

	/// <summary>
	/// Copied once in Start and added to a house's fillAmount on each repair.
	/// </summary>
	private float repair_value;

	/// <summary>
	/// Both flags start true and are cleared by any house of that side that still has fill.
	/// test_end sets them back to true when it finishes, so the next check starts fresh.
	/// </summary>
	private bool end_down = true;
	private bool end_up = true;
	private GameObject game_over_down;
	private GameObject game_over_up;

	public Text cash_txt;

	public GameObject smoke_animation;
	public Slider slider;

	/// <summary>
	/// Written by repair_up_count and read again by new_shield two seconds later, so a call in
	/// between changes what new_shield sees.
	/// </summary>
	private int count_damaged_houses;
	private int count_active_rocket;
	/// <summary>
	/// Stays true from the shield request until destroy_shield ends, so only one shield is
	/// requested at a time.
	/// </summary>
	private bool shield_bol;

	public virtual void Start()
	{
		image = GetComponent<Image>();
		Event = GameObject.Find("EventSystem").GetComponent<population>();

		cn = GameObject.Find("Canvas");

		// Must run after Event is set, because the starting population is computed from Event.ak.
		starting_population();

		repair_value = ((rocket_control_single_player)Event.GetComponent(typeof(rocket_control_single_player))).repair_value;

		game_over_down = ((rocket_control_single_player)Event.GetComponent(typeof(rocket_control_single_player))).game_over_down;
		game_over_up = ((rocket_control_single_player)Event.GetComponent(typeof(rocket_control_single_player))).game_over_up;
	}
	public virtual void Update() { }

	/// <summary>
	/// Works on the house passed in, not on this one. Example: fill 0.95 with repair_value 0.1
	/// gives 1.05, which is clamped to 1.
	/// </summary>
	public virtual void repair_concrete_house(Image home)
	{

		home.fillAmount += repair_value;

		if (home.fillAmount > 1)
			home.fillAmount = 1;

		// The child tint moves toward white at twice the repair step. Color.Lerp clamps t, so a
		// repair_value of 0.5 or more turns it fully white at once.
		home.gameObject.transform.GetChild(0).GetComponent<Image>().color = Color.Lerp(home.gameObject.transform.GetChild(0).GetComponent<Image>().color, Color.white, repair_value * 2);

		// These three checks add no population; they only cut the house back to its starting share
		// for its type.
		if ((((house_single_player)home.gameObject.GetComponent(typeof(house_single_player))).houseType == PopulationGroupS.House_50) && (((house_single_player)home.gameObject.GetComponent(typeof(house_single_player))).population_count > (Event.ak / 12f)))
		{
			((house_single_player)home.gameObject.GetComponent(typeof(house_single_player))).population_count = Event.ak / 12f;
		}
		if ((((house_single_player)home.gameObject.GetComponent(typeof(house_single_player))).houseType == PopulationGroupS.House_100) && (((house_single_player)home.gameObject.GetComponent(typeof(house_single_player))).population_count > (Event.ak / 6f)))
		{
			((house_single_player)home.gameObject.GetComponent(typeof(house_single_player))).population_count = Event.ak / 6f;
		}
		if ((((house_single_player)home.gameObject.GetComponent(typeof(house_single_player))).houseType == PopulationGroupS.House_200) && (((house_single_player)home.gameObject.GetComponent(typeof(house_single_player))).population_count > (Event.ak / 4f)))
		{
			((house_single_player)home.gameObject.GetComponent(typeof(house_single_player))).population_count = Event.ak / 4f;
		}
	}

	/// <summary>
	/// Repairs at most one lower-side house per call. The wallet must be strictly above
	/// repair_price, so at exactly the price nothing happens.
	/// </summary>
	public virtual void repair_down()
	{

		if (!(PlayerPrefs.GetFloat("wallet_down", 0) <= Event.repair_price))
		{

			Image[] homes = FindObjectsOfType(typeof(Image)) as Image[];

			bool repaired = false;
			for (int i = 0; i < homes.Length; i++)
			{

				// Only a partly damaged house qualifies: one at 0 fill is not rebuilt, and one at
				// 1 needs no repair.
				if (homes[i].gameObject.tag == "red_zone_down_base" && !(homes[i].fillAmount <= 0) && !(homes[i].fillAmount >= 1))
				{
					repaired = true;
					repair_concrete_house(homes[i]);
					PlayerPrefs.SetFloat("wallet_down", PlayerPrefs.GetFloat("wallet_down", 0) - Event.repair_price);
					PlayerPrefs.Save();
					cash_txt.text = PlayerPrefs.GetFloat("wallet_down").ToString("F2") + " B";
					Event.gameObject.SendMessage("set_population_down_bol", true);
				}
				if (repaired)
					break;
			}
			// This pass runs after the true message, so the flag ends false whenever any
			// lower-side house, an emptied one included, is below full fill.
			for (int k = 0; k < homes.Length; k++)
				if (homes[k].gameObject.tag == "red_zone_down_base" && !(homes[k].fillAmount >= 1))
					Event.gameObject.SendMessage("set_population_down_bol", false);
		}
	}

	/// <summary>
	/// The entering object must carry active_rocket. Its force is applied before test_end checks
	/// for a finished side.
	/// </summary>
	public virtual void OnTriggerEnter2D(Collider2D other)
	{
		position_collision = other.gameObject.transform.position;
		impact(((active_rocket)other.gameObject.GetComponent(typeof(active_rocket))).force, other);
		StartCoroutine(test_end());
	}

	public virtual IEnumerator test_end()
	{
		Image[] homes = FindObjectsOfType(typeof(Image)) as Image[];

		foreach (Image home in homes)
		{
			if (home.gameObject.tag == "red_zone_down_base" && !(home.fillAmount <= 0))
				end_down = false;

			if (home.gameObject.tag == "red_zone_up_base" && !(home.fillAmount <= 0))
				end_up = false;
		}

		// Once either side is out, every rocket Image still on screen becomes an explosion, so no
		// further hits can land.
		if (end_down || end_up)
		{
			Image[] alls = FindObjectsOfType(typeof(Image)) as Image[];
			for (int k = 0; k < alls.Length; k++)
				if (alls[k].gameObject.tag == "rocket_down" || alls[k].gameObject.tag == "rocket_up")
				{
					GameObject explosion = ((active_rocket)alls[k].gameObject.GetComponent(typeof(active_rocket))).explosion;
					GameObject explosion_object = (GameObject)Instantiate(explosion, alls[k].gameObject.transform.position, alls[k].gameObject.transform.rotation);
					explosion_object.transform.SetParent(cn.transform);
					// The explosion is moved to leave four Canvas children after it, so those
					// children are drawn on top of it.
					explosion_object.transform.SetSiblingIndex(cn.transform.childCount - 5);
					Destroy(alls[k].gameObject);
				}
		}
		if (end_down)
		{
			// The panel appears 1.5 s later so the explosions can play. The time scale of 0.001
			// then all but stops play.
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

		end_down = true;
		end_up = true;
	}

	/// <summary>
	/// Chooses moves for the upper side. It counts upper houses under half fill and lower-side
	/// rockets on layer 8: seven or more rockets request a shield, four or more weak houses trigger
	/// a repair. Example: 3 weak houses and 8 rockets gives a shield only.
	/// </summary>
	public virtual void repair_up_count(GameObject sender)
	{

		Image[] homes = FindObjectsOfType(typeof(Image)) as Image[];

		count_damaged_houses = 0;
		count_active_rocket = 0;
		for (int i = 0; i < homes.Length; i++)
			if (homes[i].gameObject.tag == "red_zone_up_base" && !(homes[i].fillAmount >= 0.5f))
				count_damaged_houses++;

		for (int v = 0; v < homes.Length; v++)
			if (homes[v].gameObject.tag == "rocket_down" && homes[v].gameObject.layer == 8)
				count_active_rocket++;

		if (count_active_rocket >= 7 && !shield_bol)
			StartCoroutine(new_shield(sender));


		if (count_damaged_houses >= 4)
		{
			repair_up();
		}
	}

	public virtual IEnumerator new_shield(GameObject sender)
	{
		yield return new WaitForSeconds(2);
		// Checked again after the delay, because later calls may have changed the count or already
		// started a shield.
		if (count_active_rocket >= 7 && !shield_bol)
		{
			sender.SendMessage("birth_up_single");
			shield_bol = true;
			StartCoroutine(destroy_shield(sender));
		}

	}

	/// <summary>
	/// The shield lasts three seconds. Clearing shield_bol lets repair_up_count request another
	/// one.
	/// </summary>
	public virtual IEnumerator destroy_shield(GameObject sender)
	{
		yield return new WaitForSeconds(3);
		sender.SendMessage("death_up");
		shield_bol = false;
	}

	/// <summary>
	/// Works like repair_down, but with wallet_up and the upper-side tag and message.
	/// </summary>
	public virtual void repair_up()
	{

		if (!(PlayerPrefs.GetFloat("wallet_up", 0) <= Event.repair_price))
		{

			Image[] homes = FindObjectsOfType(typeof(Image)) as Image[];

			bool repaired = false;
			for (int i = 0; i < homes.Length; i++)
			{

				if (homes[i].gameObject.tag == "red_zone_up_base" && !(homes[i].fillAmount <= 0) && !(homes[i].fillAmount >= 1))
				{
					repaired = true;

					repair_concrete_house(homes[i]);
					PlayerPrefs.SetFloat("wallet_up", PlayerPrefs.GetFloat("wallet_up", 0) - Event.repair_price);
					PlayerPrefs.Save();
					cash_txt.text = PlayerPrefs.GetFloat("wallet_up").ToString("F2") + " B";
					Event.gameObject.SendMessage("set_population_up_bol", true);
				}
				if (repaired)
					break;
			}
			for (int k = 0; k < homes.Length; k++)
				if (homes[k].gameObject.tag == "red_zone_up_base" && !(homes[k].fillAmount >= 1))
					Event.gameObject.SendMessage("set_population_up_bol", false);
		}
	}

	public virtual void impact(float force, Collider2D other)
	{
		// Every rocket's force is halved before it is used for both fill and population damage.
		force /= 2;
		change_color(force, other);
	}


	public virtual void starting_population()
	{//populacjia w domach
		switch (houseType)
		{
			case PopulationGroupS.House_50:
				population_count = Event.ak / 12f;
				break;
			case PopulationGroupS.House_100:
				population_count = Event.ak / 6f;
				break;
			case PopulationGroupS.House_200:
				population_count = Event.ak / 4f;
				break;
		}
	}

	/// <summary>
	/// Only a rocket from the opposite side does damage. A same-side rocket passes through and is
	/// not destroyed here. Population loss is the halved force for every type, while fill loss
	/// divides it by 1, 2 or 3. Example: force 0.6 halves to 0.3, so a House_200 loses 0.1 fill and
	/// 0.3 population.
	/// </summary>
	public virtual void change_color(float force, Collider2D other)
	{//kolorowanie domów
		switch (houseType)
		{
			case PopulationGroupS.House_50:
				if (image.gameObject.tag == "red_zone_up_base" && other.gameObject.tag == "rocket_down")
				{
					collision_up(force, force, other);
				}
				else if (image.gameObject.tag == "red_zone_down_base" && other.gameObject.tag == "rocket_up")
				{
					collision_down(force, force, other);
				}
				break;
			case PopulationGroupS.House_100:
				if (image.gameObject.tag == "red_zone_up_base" && other.gameObject.tag == "rocket_down")
				{
					collision_up(force / 2f, force, other);
				}
				else if (image.gameObject.tag == "red_zone_down_base" && other.gameObject.tag == "rocket_up")
				{
					collision_down(force / 2f, force, other);
				}
				break;
			case PopulationGroupS.House_200:
				if (image.gameObject.tag == "red_zone_up_base" && other.gameObject.tag == "rocket_down")
				{
					collision_up(force / 3f, force, other);
				}
				else if (image.gameObject.tag == "red_zone_down_base" && other.gameObject.tag == "rocket_up")
				{
					collision_down(force / 3f, force, other);
				}
				break;
		}
	}
	/// <summary>
	/// When the hit is larger than the population left, the loss is cut to that remainder and the
	/// whole fill is removed. Example: population 0.2 and force 0.3 give a loss of 0.2, and the
	/// fill drops to 0.
	/// </summary>
	public virtual void collision_down(float force_amount, float force, Collider2D other)
	{
		if (force - population_count <= 0)
		{
		}
		else
		{
			force = population_count;
			// Turning off both colliders stops later rockets from triggering this emptied house.
			GetComponent<Collider2D>().enabled = false;
			transform.GetChild(0).GetComponent<Collider2D>().enabled = false;
			GameObject smoke = (GameObject)Instantiate(smoke_animation, gameObject.transform.position, gameObject.transform.rotation);
			smoke.transform.SetParent(cn.transform);
			smoke.transform.localScale = Vector3.one;
			force_amount = image.fillAmount;
		}
		// A house with no population left shows no loss, but the rocket is still removed below.
		if (population_count <= 0)
		{
		}
		else
		{
			explosion_prefab = ((active_rocket)other.gameObject.GetComponent(typeof(active_rocket))).explosion;
			small_txt_object = (GameObject)Instantiate(small_txt, position_collision, Quaternion.Euler(0, 0, 0));
			small_txt_object.transform.SetParent(cn.transform);
			small_txt_object.GetComponent<Text>().text = ("-" + force.ToString("F2")) + " M";
			expl = (GameObject)Instantiate(explosion_prefab, position_collision, Quaternion.Euler(0, 0, 0));
			expl.transform.SetParent(cn.transform);
			image.fillAmount -= force_amount;
			// Color.Lerp clamps force, so a hit of 1 or more turns the tint fully red.
			image.gameObject.transform.GetChild(0).GetComponent<Image>().color = Color.Lerp(image.gameObject.transform.GetChild(0).GetComponent<Image>().color, Color.red, force);
			Event.gameObject.SendMessage("set_population_down_bol", false);
			population_count -= force;
			Event.gameObject.SendMessage("popul_down_minus", force);
		}
		// Runs on every path, so a rocket that reaches this method is always removed.
		Destroy(other.gameObject);
	}

	/// <summary>
	/// Works like collision_down for an upper house, but the text and explosion are rotated 180°
	/// about z and the upper-side messages are sent.
	/// </summary>
	public virtual void collision_up(float force_amount, float force, Collider2D other)
	{

		if (force - population_count <= 0)
		{
		}
		else
		{
			force = population_count;
			GetComponent<Collider2D>().enabled = false;
			transform.GetChild(0).GetComponent<Collider2D>().enabled = false;
			GameObject smoke = (GameObject)Instantiate(smoke_animation, gameObject.transform.position, gameObject.transform.rotation);
			smoke.transform.SetParent(cn.transform);
			smoke.transform.localScale = Vector3.one;
			force_amount = image.fillAmount;
		}
		if (population_count <= 0)
		{
			population_count -= force;
		}
		else
		{
			explosion_prefab = ((active_rocket)other.gameObject.GetComponent(typeof(active_rocket))).explosion;
			small_txt_object = (GameObject)Instantiate(small_txt, position_collision, Quaternion.Euler(0, 0, 180));
			small_txt_object.transform.SetParent(cn.transform);
			small_txt_object.GetComponent<Text>().text = ("-" + force.ToString("F2")) + " M";
			expl = (GameObject)Instantiate(explosion_prefab, position_collision, Quaternion.Euler(0, 0, 180));
			expl.transform.SetParent(cn.transform);
			Event.gameObject.SendMessage("set_population_up_bol", false);
			image.fillAmount -= force_amount;
			image.gameObject.transform.GetChild(0).GetComponent<Image>().color = Color.Lerp(image.gameObject.transform.GetChild(0).GetComponent<Image>().color, Color.red, force);
			population_count -= force;
			Event.gameObject.SendMessage("popul_up_minus", force);
		}
		Destroy(other.gameObject);
	}

	/// <summary>
	/// refr is passed to the slider through its set_speed message.
	/// </summary>
	public virtual void start_slider(float refr)
	{
		slider.gameObject.SetActive(true);
		slider.gameObject.SendMessage("set_speed", refr);
	}
}
