/*
 * Runs a shield that stops opposing rockets and keeps charging its side's PlayerPrefs wallet while
 * it stays up. The down or up coroutine makes the first charge one frame later and sets index.
 * index then chooses which wallet Update charges once per second. The shield fades out through
 * slow_destroy when the wallet can no longer pay, or when a rocket's force reaches its resistance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

[Serializable]
public class shield_object : MonoBehaviour
{
	public float shield_price;
	/// <summary>
	/// Lowered by the force of each weaker rocket the shield stops. A rocket at or above this value
	/// starts the fade.
	/// </summary>
	[Range(0f, 1f)]
	public float resistance;

	private Text money_down_txt;
	private Text money_up_txt;

	private float starting_time;
	/// <summary>
	/// 0 means no billing, 1 bills wallet_down and 2 bills wallet_up.
	/// </summary>
	private int index;
	private float wallet_down;
	private float wallet_up;

	private GameObject Event;
	private GameObject explode;
	private GameObject cn;
	private float other_force;

	public virtual void Start()
	{
		Event = GameObject.Find("EventSystem");
		money_down_txt = ((rocket_control)Event.GetComponent(typeof(rocket_control))).money_txt_down;
		money_up_txt = ((rocket_control)Event.GetComponent(typeof(rocket_control))).money_txt_up;

		cn = GameObject.Find("Canvas");
	}

	public virtual void Update()
	{
		// Each charge restarts the one-second timer. A wallet below shield_price starts the fade
		// once, so the wallet is not pushed below zero.
		if (index == 1 && !(Time.time - starting_time < 1f))
		{
			if (!(PlayerPrefs.GetFloat("wallet_down") < shield_price))
			{
				starting_time = Time.time;
				wallet_down = PlayerPrefs.GetFloat("wallet_down");
				wallet_down -= shield_price;
				money_down_txt.text = wallet_down.ToString("F2") + " B";
				PlayerPrefs.SetFloat("wallet_down", wallet_down);
				PlayerPrefs.Save();
			}
			else if (!IsInvoking("slow_destroy"))
			{
				InvokeRepeating("slow_destroy", 0f, 0.1f);
			}
		}

		if (index == 2 && !(Time.time - starting_time < 1f))
		{
			if (!(PlayerPrefs.GetFloat("wallet_up") < shield_price))
			{
				starting_time = Time.time;
				wallet_up = PlayerPrefs.GetFloat("wallet_up");
				wallet_up -= shield_price;
				money_up_txt.text = wallet_up.ToString("F2") + " B";
				PlayerPrefs.SetFloat("wallet_up", wallet_up);
				PlayerPrefs.Save();
			}
			else if (!IsInvoking("slow_destroy"))
			{
				InvokeRepeating("slow_destroy", 0f, 0.1f);
			}
		}
	}

	public virtual IEnumerator down(float start_time)
	{
		yield return null; //wait for a frame to execute until wallent is with good value
		wallet_down = PlayerPrefs.GetFloat("wallet_down");
		wallet_down -= shield_price;
		starting_time = start_time;
		money_down_txt.text = wallet_down.ToString("F2") + " B";
		PlayerPrefs.SetFloat("wallet_down", wallet_down);
		PlayerPrefs.Save();
		index = 1;
	}

	public virtual IEnumerator up(float start_time)
	{
		yield return null;
		wallet_up = PlayerPrefs.GetFloat("wallet_up");
		wallet_up -= shield_price;
		starting_time = start_time;
		money_up_txt.text = wallet_up.ToString("F2") + " B";
		PlayerPrefs.SetFloat("wallet_up", wallet_up);
		PlayerPrefs.Save();
		index = 2;
	}

	/// <summary>
	/// Example: with resistance 0.5, a force-0.25 rocket is blown up and resistance drops to 0.25.
	/// A second force-0.25 rocket is also blown up, but it starts the fade. A force-0.7 rocket is
	/// not stopped here and starts the fade.
	/// </summary>
	public virtual void OnTriggerEnter2D(Collider2D other)
	{
		if (this.gameObject.tag == "shield_down" && other.gameObject.tag == "rocket_up")
		{
			other_force = ((active_rocket)other.gameObject.GetComponent(typeof(active_rocket))).force;
			if (!(((active_rocket)other.gameObject.GetComponent(typeof(active_rocket))).force > resistance))
			{
				explode = (GameObject)Instantiate(((active_rocket)other.gameObject.GetComponent(typeof(active_rocket))).explosion, other.gameObject.transform.position, other.gameObject.transform.rotation);
				explode.transform.SetParent(cn.transform);
				Destroy(other.gameObject);
			}

			if (!(other_force < resistance))
			{
				InvokeRepeating("slow_destroy", 0, 0.1f);
			}
			else
				resistance -= other_force;
		}
		if (this.gameObject.tag == "shield_up" && other.gameObject.tag == "rocket_down")
		{
			other_force = ((active_rocket)other.gameObject.GetComponent(typeof(active_rocket))).force;
			if (!(((active_rocket)other.gameObject.GetComponent(typeof(active_rocket))).force > resistance))
			{
				explode = (GameObject)Instantiate(((active_rocket)other.gameObject.GetComponent(typeof(active_rocket))).explosion, other.gameObject.transform.position, other.gameObject.transform.rotation);
				explode.transform.SetParent(cn.transform);
				Destroy(other.gameObject);
			}

			if (!(other_force < resistance))
			{
				InvokeRepeating("slow_destroy", 0, 0.1f);
			}
			else
				resistance -= other_force;
		}
	}

	/// <summary>
	/// Alpha drops by 0.005 on each call, 0.1 s apart, so a fully opaque shield fades in about 20
	/// seconds before the object is destroyed.
	/// </summary>
	public virtual void slow_destroy()
	{
		Color color = GetComponent<Image>().color;
		color.a -= 0.005f;
		GetComponent<Image>().color = color;
		if (!(GetComponent<Image>().color.a > 0))
		{
			Destroy(this.gameObject);
		}
	}
}
