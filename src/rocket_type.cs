/*
 * Handles a three-way rocket choice. Each of the six handlers turns one of three toggles on and
 * the other two off, shows a price with two decimals and a B suffix, and tells eventSystem the
 * choice by message. The up and down handlers differ only in the message name, choose_up or
 * choose_down. All of them send the same rocketType field.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class rocket_type : MonoBehaviour
{
	public RocketType rocketType;
	public GameObject eventSystem;
	public Toggle rocket_btn_1;
	public Toggle rocket_btn_2;
	public Toggle rocket_btn_3;
	public Text price_txt;
	public GameObject rocket1;
	/// <summary>
	/// Cached in Start from rocket1. The handlers below read it, so they depend on Start having run
	/// first.
	/// </summary>
	private active_rocket active_rocket_component;


	public void Start()
	{
		active_rocket_component = rocket1.GetComponent(typeof(active_rocket)) as active_rocket;
	}

	public void Update()
	{
	}

	public void choosen_up_1()
	{
		rocket_btn_1.isOn = true;
		rocket_btn_2.isOn = false;
		rocket_btn_3.isOn = false;
		// The price always comes from rocket1's active_rocket, whichever button was pressed, so
		// all six handlers show the same figure.
		price_txt.text = active_rocket_component.price.ToString("F2") + " B";
		eventSystem.SendMessage("choose_up", rocketType);
	}

	public void choosen_up_2()
	{
		rocket_btn_1.isOn = false;
		rocket_btn_2.isOn = true;
		rocket_btn_3.isOn = false;
		price_txt.text = active_rocket_component.price.ToString("F2") + " B";
		eventSystem.SendMessage("choose_up", rocketType);
	}

	public void choosen_up_3()
	{
		rocket_btn_1.isOn = false;
		rocket_btn_2.isOn = false;
		rocket_btn_3.isOn = true;
		price_txt.text = active_rocket_component.price.ToString("F2") + " B";
		eventSystem.SendMessage("choose_up", rocketType);
	}

	public void choosen_down_1()
	{
		rocket_btn_1.isOn = true;
		rocket_btn_2.isOn = false;
		rocket_btn_3.isOn = false;
		price_txt.text = active_rocket_component.price.ToString("F2") + " B";
		eventSystem.SendMessage("choose_down", rocketType);
	}

	public void choosen_down_2()
	{
		rocket_btn_1.isOn = false;
		rocket_btn_2.isOn = true;
		rocket_btn_3.isOn = false;
		price_txt.text = active_rocket_component.price.ToString("F2") + " B";
		eventSystem.SendMessage("choose_down", rocketType);
	}

	public void choosen_down_3()
	{
		rocket_btn_1.isOn = false;
		rocket_btn_2.isOn = false;
		rocket_btn_3.isOn = true;
		price_txt.text = active_rocket_component.price.ToString("F2") + " B";
		eventSystem.SendMessage("choose_down", rocketType);
	}
}
