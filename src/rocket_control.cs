/*
 * Runs a two-player split-screen rocket game: the bottom (down) and top (up) players each have a
 * wallet kept both in a field and under the PlayerPrefs keys "wallet_down" and "wallet_up", and
 * every change saves both. Each frame, Update may reload the wallets, then activation_rocket
 * assigns touches to sides. A paid rocket spawns when a fresh press inside a side's zone hits an
 * "amount" collider, and it is aimed while the finger stays down. Two scaled-time timers then send
 * population and income messages to this GameObject's components. choose_down and choose_up switch
 * the prefab each side buys.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class rocket_control : MonoBehaviour
{
	/// <summary>
	/// Copy of Input.touches, refreshed on each unpaused activation_rocket call; the index
	/// arguments of activ_rocket* and controler* point into it.
	/// </summary>
	public Touch[] touches;
	[Range(0f, 10f)]
	public float repair_value;
	[Range(0f, 1f)]
	public float increase_money;
	[Range(0f, 0.1f)]
	public float increase_people;

	public GameObject rocket1;
	public GameObject rocket2;
	public GameObject rocket3;
	public GameObject bod_down_1;
	public GameObject bod_down_2;
	public GameObject bod_up_1;
	public GameObject bod_up_2;

	/// <summary>
	/// Rocket each side is currently steering; null means none, and clearing it leaves the spawned
	/// object in the scene, no longer steered.
	/// </summary>
	private GameObject active_rocket1;
	private GameObject active_rocket2;
	private GameObject choose_rocket1;
	private GameObject choose_rocket2;

	private Vector2 down_touch;
	private Vector2 up_touch;
	private float vel2;
	private float vel1;
	private RaycastHit2D hit;

	public Canvas cn;
	public float money;
	public AudioSource money_sound;
	private float wallet_down = 0;
	private float wallet_up = 0;
	public GameObject game_over_down;
	public GameObject game_over_up;

	/// <summary>
	/// Spawn point of each side's current rocket; the rocket stays pinned there and only its
	/// rotation follows the finger.
	/// </summary>
	private Vector2 touch1;
	private Vector2 touch2;
	private bool tap1 = false;
	private bool tap2 = false;
	/// <summary>
	/// Time.time of the last broadcasts; because this is scaled time, both timers nearly stop while
	/// pause() holds timeScale at 0.001.
	/// </summary>
	private float start_time_wallet = 0;
	private float start_time_popul = 0;

	private bool population_up_bol = true;
	private bool population_down_bol = true;
	public Text money_txt_down;
	public Text price_txt_down;
	public Text money_txt_up;
	public Text price_txt_up;

	private bool effects_bol;
	private float price_rocket_type_1;
	private float price_rocket_type_2;
	private float price_rocket_type_3;

	/// <summary>
	/// Both wallets start at money and are written to PlayerPrefs, replacing any saved value.
	/// </summary>
	public void Start()
	{
		choose_rocket1 = rocket1;
		choose_rocket2 = rocket1;
		wallet_down = money;
		wallet_up = money;
		start_time_wallet = Time.time;
		start_time_popul = Time.time;
		money_txt_down.text = wallet_down.ToString("F2") + " B";
		price_txt_down.text = (choose_rocket1.GetComponent(typeof(active_rocket)) as active_rocket).price.ToString("F2") + " B";
		PlayerPrefs.SetFloat("wallet_down", wallet_down);
		PlayerPrefs.Save();

		money_txt_up.text = wallet_up.ToString("F2") + " B";
		price_txt_up.text = (choose_rocket2.GetComponent(typeof(active_rocket)) as active_rocket).price.ToString("F2") + " B";
		PlayerPrefs.SetFloat("wallet_up", wallet_up);
		PlayerPrefs.Save();
		if (PlayerPrefs.GetInt("effects", 1) == 1)
			effects_bol = true;
		else
			effects_bol = false;
	}

	public void Update()
	{
		// On a new press, reload the saved wallets so the affordability checks below use the
		// persisted values.
		if (Input.anyKeyDown)
		{
			wallet_down = PlayerPrefs.GetFloat("wallet_down", wallet_down);
			wallet_up = PlayerPrefs.GetFloat("wallet_up", wallet_up);
		}
		activation_rocket();
		increase_wallet();
		increase_popul();
	}

	public void activation_rocket()
	{
		// pause() sets 0.001, below this threshold, so no touch is handled while paused.
		if (Time.timeScale > 0.1f)
		{
			touches = Input.touches;
			int touchCount = Input.touchCount;
			if (touchCount == 0)
			{
				active_rocket1 = null;
				active_rocket2 = null;
			}
			else if (touchCount == 1)
			{
				// The down zone is the band from bod_down_2 up to bod_down_1. A purchase also
				// needs a fresh press, no rocket already held by this side, enough money for the
				// selected prefab, and a raycast hit on an "amount" collider.
				if (touches[0].position.y >= bod_down_2.transform.position.y)
				{
					if (touches[0].position.y <= bod_down_1.transform.position.y)
					{
						if (Input.anyKeyDown && active_rocket1 == null && wallet_down >= (choose_rocket1.GetComponent(typeof(active_rocket)) as active_rocket).price)
						{
							hit = Physics2D.Raycast(touches[0].position, Vector3.forward);
							if (hit.collider != null && hit.collider.gameObject.tag == "amount")
							{
								activ_rocket1(0);
								start_slider(hit.collider.gameObject, (choose_rocket1.GetComponent(typeof(active_rocket)) as active_rocket).refresh);
							}
						}
					}
				}
				// Steering needs the finger below Screen.height / 2 (integer division) and a
				// tapCount of 1. Steering one side clears the other, because a single finger holds
				// only one rocket.
				if (!(touches[0].position.y >= Screen.height / 2) && touches[0].tapCount == 1 && active_rocket1 != null)
				{
					controler1(0);
					active_rocket2 = null;
				}
				else
				{
					active_rocket1 = null;
				}

				if (touches[0].position.y <= bod_up_2.transform.position.y)
				{
					if (touches[0].position.y >= bod_up_1.transform.position.y)
					{
						if (Input.anyKeyDown && active_rocket2 == null && wallet_up >= (choose_rocket2.GetComponent(typeof(active_rocket)) as active_rocket).price)
						{
							hit = Physics2D.Raycast(touches[0].position, Vector3.forward);
							if (hit.collider != null && hit.collider.gameObject.tag == "amount")
							{
								activ_rocket2(0);
								start_slider(hit.collider.gameObject, (choose_rocket2.GetComponent(typeof(active_rocket)) as active_rocket).refresh);
							}
						}
					}
				}
				if (!(touches[0].position.y <= Screen.height / 2) && touches[0].tapCount == 1 && active_rocket2 != null)
				{
					controler2(0);
					active_rocket1 = null;
				}
				else
				{
					active_rocket2 = null;
				}
			}
			else if (touchCount == 2)
			{
				// With two fingers, the lower one belongs to the down player and the higher one to
				// the up player. This branch handles touch 0 lower or level; the else branch swaps
				// the indices.
				if (touches[0].position.y <= touches[1].position.y)
				{
					if (touches[0].position.y >= bod_down_2.transform.position.y)
					{
						if (touches[0].position.y <= bod_down_1.transform.position.y)
						{
							if (Input.anyKeyDown && active_rocket1 == null && wallet_down >= (choose_rocket1.GetComponent(typeof(active_rocket)) as active_rocket).price)
							{
								hit = Physics2D.Raycast(touches[0].position, Vector3.forward);
								if (hit.collider != null && hit.collider.gameObject.tag == "amount")
								{
									activ_rocket1(0);
									start_slider(hit.collider.gameObject, (choose_rocket1.GetComponent(typeof(active_rocket)) as active_rocket).refresh);
								}
							}
						}
					}
					if (touches[1].position.y <= bod_up_2.transform.position.y)
					{
						if (touches[1].position.y >= bod_up_1.transform.position.y)
						{
							if (Input.anyKeyDown && active_rocket2 == null && wallet_up >= (choose_rocket2.GetComponent(typeof(active_rocket)) as active_rocket).price)
							{
								hit = Physics2D.Raycast(touches[1].position, Vector3.forward);
								if (hit.collider != null && hit.collider.gameObject.tag == "amount")
								{
									activ_rocket2(1);
									start_slider(hit.collider.gameObject, (choose_rocket2.GetComponent(typeof(active_rocket)) as active_rocket).refresh);
								}
							}
						}
					}
					if (Input.anyKey && active_rocket2 != null)
						controler2(1);
					else
						active_rocket2 = null;
					if (Input.anyKey && active_rocket1 != null)
						controler1(0);
					else
						active_rocket1 = null;
				}
				else
				{
					if (touches[0].position.y <= bod_up_2.transform.position.y)
					{
						if (touches[0].position.y >= bod_up_1.transform.position.y)
						{
							if (Input.anyKeyDown && active_rocket2 == null && wallet_up >= (choose_rocket2.GetComponent(typeof(active_rocket)) as active_rocket).price)
							{
								hit = Physics2D.Raycast(touches[0].position, Vector3.forward);
								if (hit.collider != null && hit.collider.gameObject.tag == "amount")
								{
									activ_rocket2(0);
									start_slider(hit.collider.gameObject, (choose_rocket2.GetComponent(typeof(active_rocket)) as active_rocket).refresh);
								}
							}
						}
					}
					if (touches[1].position.y >= bod_down_2.transform.position.y)
					{
						if (touches[1].position.y <= bod_down_1.transform.position.y)
						{
							if (Input.anyKeyDown && active_rocket1 == null && wallet_down >= (choose_rocket1.GetComponent(typeof(active_rocket)) as active_rocket).price)
							{
								hit = Physics2D.Raycast(touches[1].position, Vector3.forward);
								if (hit.collider != null && hit.collider.gameObject.tag == "amount")
								{
									activ_rocket1(1);
									start_slider(hit.collider.gameObject, (choose_rocket1.GetComponent(typeof(active_rocket)) as active_rocket).refresh);
								}
							}
						}
					}
					if (Input.anyKey && active_rocket2 != null)
						controler2(0);
					else
						active_rocket2 = null;
					if (Input.anyKey && active_rocket1 != null)
						controler1(1);
					else
						active_rocket1 = null;
				}
			}
		}
	}

	public void choose_down(RocketType rocketType)
	{
		switch (rocketType)
		{
			case RocketType.rocket_type_1:
				choose_rocket1 = rocket1;
				break;
			case RocketType.rocket_type_2:
				choose_rocket1 = rocket2;
				break;
			case RocketType.rocket_type_3:
				choose_rocket1 = rocket3;
				break;
		}
	}

	public void choose_up(RocketType rocketType)
	{
		switch (rocketType)
		{
			case RocketType.rocket_type_1:
				choose_rocket2 = rocket1;
				break;
			case RocketType.rocket_type_2:
				choose_rocket2 = rocket2;
				break;
			case RocketType.rocket_type_3:
				choose_rocket2 = rocket3;
				break;
		}
	}

	/// <summary>
	/// Disables the hit object's Collider2D so later raycasts pass through it. It then sends
	/// start_slider to the object's parent with the prefab's refresh value.
	/// </summary>
	public void start_slider(GameObject amount, float refr)
	{
		(amount.GetComponent(typeof(Collider2D)) as Collider2D).enabled = false;
		amount.transform.parent.gameObject.SendMessage("start_slider", refr);
	}

	public void activ_rocket1(int index)
	{
		active_rocket1 = Instantiate(choose_rocket1, touches[index].position, Quaternion.Euler(0, 0, 0)) as GameObject;
		active_rocket1.transform.SetParent(cn.transform);
		// After SetParent, childCount includes the new rocket, so index childCount - 5 leaves
		// exactly four siblings after it, drawn over it.
		active_rocket1.transform.SetSiblingIndex(cn.transform.childCount - 5);
		active_rocket1.transform.tag = "rocket_down";
		// SetParent keeps world scale by default, so local scale is reset afterwards.
		active_rocket1.transform.localScale = Vector3.one;
		touch1 = touches[index].position;
		// The price is read from the prefab, not the spawned copy, and the new wallet is saved at
		// once.
		wallet_down -= (choose_rocket1.GetComponent(typeof(active_rocket)) as active_rocket).price;
		money_txt_down.text = wallet_down.ToString("F2") + " B";
		PlayerPrefs.SetFloat("wallet_down", wallet_down);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Pins the rocket at its spawn point and aims it along the drag. Past 5 px on either axis, the
	/// angle is atan2 minus 90 degrees, so the rocket's up axis follows the drag: dragging 20 px up
	/// gives 90 - 90 = 0, and 20 px right gives 0 - 90 = -90. Shorter drags reset the rotation to
	/// 0.
	/// </summary>
	public void controler1(int index)
	{
		Vector2 delta = touches[index].position - touch1;
		active_rocket1.transform.position = touch1;
		if (delta.x >= 5 || delta.x <= -5 || delta.y >= 5 || delta.y <= -5)
			active_rocket1.transform.rotation = Quaternion.Euler(0, 0, ((Mathf.Atan2(delta.y, delta.x) * Mathf.Rad2Deg) - 90));
		else
			active_rocket1.transform.rotation = Quaternion.Euler(0, 0, 0);
	}

	/// <summary>
	/// Mirrors activ_rocket1 for the up player: the rocket spawns rotated 180 degrees, is tagged
	/// rocket_up and is charged to wallet_up.
	/// </summary>
	public void activ_rocket2(int index)
	{
		active_rocket2 = Instantiate(choose_rocket2, touches[index].position, Quaternion.Euler(0, 0, 180)) as GameObject;
		active_rocket2.transform.SetParent(cn.transform);
		active_rocket2.transform.SetSiblingIndex(cn.transform.childCount - 5);
		active_rocket2.transform.tag = "rocket_up";
		active_rocket2.transform.localScale = Vector3.one;
		touch2 = touches[index].position;
		wallet_up -= (choose_rocket2.GetComponent(typeof(active_rocket)) as active_rocket).price;
		money_txt_up.text = wallet_up.ToString("F2") + " B";
		PlayerPrefs.SetFloat("wallet_up", wallet_up);
		PlayerPrefs.Save();
	}

	public void controler2(int index)
	{
		Vector2 delta = touches[index].position - touch2;
		active_rocket2.transform.position = touch2;
		// Without a drag, the up rocket falls back to 180 degrees.
		if (delta.x >= 5 || delta.x <= -5 || delta.y >= 5 || delta.y <= -5)
			active_rocket2.transform.rotation = Quaternion.Euler(0, 0, ((Mathf.Atan2(delta.y, delta.x) * Mathf.Rad2Deg) - 90));
		else
			active_rocket2.transform.rotation = Quaternion.Euler(0, 0, 180);
	}

	public void pause()
	{
		// At this scale the 3 s income timer takes 3000 real seconds.
		Time.timeScale = 0.001f;
	}

	public void play()
	{
		Time.timeScale = 1.0f;
	}

	/// <summary>
	/// More than 3 s apart, sends popul_up_sent and popul_down_sent, with this GameObject as the
	/// argument, to this GameObject's components; the wallets are not changed here.
	/// </summary>
	public void increase_wallet()
	{
		if (Time.time - start_time_wallet > 3)
		{
			start_time_wallet = Time.time;
			SendMessage("popul_up_sent", gameObject);
			SendMessage("popul_down_sent", gameObject);
		}
	}

	public void set_population_down_bol(bool status)
	{
		population_down_bol = status;
	}

	public void set_population_up_bol(bool status)
	{
		population_up_bol = status;
	}

	/// <summary>
	/// Adds income starting from the saved wallet, not the field, truncated to hundredths. For
	/// example, population 12.345 with increase_money 0.5 gives 6.1725; times 100 is 617.25,
	/// floored to 617, so 6.17 is added.
	/// </summary>
	public void down_write(float population_down)
	{
		float wallet = PlayerPrefs.GetFloat("wallet_down");
		wallet += Mathf.Floor((population_down * increase_money) * 100) / 100;
		money_txt_down.text = wallet.ToString("F2") + " B";
		PlayerPrefs.SetFloat("wallet_down", wallet);
		PlayerPrefs.Save();
		wallet_down = wallet;
	}

	public void up_write(float population_up)
	{
		float wallet = PlayerPrefs.GetFloat("wallet_up");
		wallet += Mathf.Floor((population_up * increase_money) * 100) / 100;
		money_txt_up.text = wallet.ToString("F2") + " B";
		PlayerPrefs.SetFloat("wallet_up", wallet);
		PlayerPrefs.Save();
		wallet_up = wallet;
	}

	public void increase_popul()
	{
		// Every 5 s of scaled time, asks this GameObject's components to add increase_people to
		// each population whose flag is on.
		if (Time.time - start_time_popul > 5)
		{
			start_time_popul = Time.time;
			if (population_up_bol)
				SendMessage("popul_up_plus", increase_people);
			if (population_down_bol)
				SendMessage("popul_down_plus", increase_people);
		}
	}
}
