/*
 * Rocket-type picker. Each choosen method makes its toggle the only one on, shows a price, and
 * forwards the matching RocketTypeS value to eventSystem. There,
 * rocket_control_single_player.choose_up or choose_down swaps the prefab for that side's next
 * launch. The computer loop reaches choosen_up_N by SendMessage.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// PopulationGroup and PopulationGroupS hold the same values, as do RocketType and RocketTypeS.
/// RocketTypeS is what choose_up and choose_down switch on.
/// </summary>
[System.Serializable]
public enum PopulationGroup
{
    House_50,
    House_100,
    House_200
}

[System.Serializable]
public enum PopulationGroupS
{
    House_50,
    House_100,
    House_200
}

[System.Serializable]
public enum RocketType
{
    rocket_type_1,
    rocket_type_2,
    rocket_type_3
}

[System.Serializable]
public enum RocketTypeS
{
    rocket_type_1,
    rocket_type_2,
    rocket_type_3
}

[System.Serializable]
public class rocket_type_single_player : MonoBehaviour
{
    public RocketTypeS rocketType;
    public GameObject eventSystem;
    public Toggle rocket_btn_1;
    public Toggle rocket_btn_2;
    public Toggle rocket_btn_3;
    public Text price_txt;
    public GameObject rocket1;
    private active_rocket active_rocket_component;

    // Use this for initialization
    void Start()
    {
        // rocket1's active_rocket component is cached once, and every choosen method reads its
        // price text from it.
        this.active_rocket_component=(active_rocket)this.rocket1.GetComponent(typeof(active_rocket));    
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void choosen_up_1()
    {
        // Setting each toggle in turn keeps only one selected; changing isOn can fire the toggles'
        // onValueChanged listeners.
        this.rocket_btn_1.isOn = true;
        this.rocket_btn_2.isOn = false;
        this.rocket_btn_3.isOn = false;
        this.price_txt.text = this.active_rocket_component.price.ToString("F2") + " B";
        this.rocketType = RocketTypeS.rocket_type_1;
        // SendMessage matches by name on every component of eventSystem and logs an error when no
        // component receives it.
        this.eventSystem.SendMessage("choose_up", this.rocketType);
    }

    public void choosen_up_2()
    {
        this.rocket_btn_1.isOn = false;
        this.rocket_btn_2.isOn = true;
        this.rocket_btn_3.isOn = false;
        this.price_txt.text = this.active_rocket_component.price.ToString("F2") + " B";
        this.rocketType = RocketTypeS.rocket_type_2;
        this.eventSystem.SendMessage("choose_up", this.rocketType);
    }

    public void choosen_up_3()
    {
        this.rocket_btn_1.isOn = false;
        this.rocket_btn_2.isOn = false;
        this.rocket_btn_3.isOn = true;
        this.price_txt.text = this.active_rocket_component.price.ToString("F2") + " B";
        this.rocketType = RocketTypeS.rocket_type_3;
        this.eventSystem.SendMessage("choose_up", this.rocketType);
    }

    /// <summary>
    /// The down methods mirror the up ones but route to choose_down, changing the player's prefab
    /// instead of the computer's.
    /// </summary>
    public void choosen_down_1()
    {
        this.rocket_btn_1.isOn = true;
        this.rocket_btn_2.isOn = false;
        this.rocket_btn_3.isOn = false;
        this.price_txt.text = this.active_rocket_component.price.ToString("F2") + " B";
        this.rocketType = RocketTypeS.rocket_type_1;
        this.eventSystem.SendMessage("choose_down", this.rocketType);
    }

    public void choosen_down_2()
    {
        this.rocket_btn_1.isOn = false;
        this.rocket_btn_2.isOn = true;
        this.rocket_btn_3.isOn = false;
        this.price_txt.text = this.active_rocket_component.price.ToString("F2") + " B";
        this.rocketType = RocketTypeS.rocket_type_2;
        this.eventSystem.SendMessage("choose_down", this.rocketType);
    }

    public void choosen_down_3()
    {
        this.rocket_btn_1.isOn = false;
        this.rocket_btn_2.isOn = false;
        this.rocket_btn_3.isOn = true;
        this.price_txt.text = this.active_rocket_component.price.ToString("F2") + " B";
        this.rocketType = RocketTypeS.rocket_type_3;
        this.eventSystem.SendMessage("choose_down", this.rocketType);
    }
}
