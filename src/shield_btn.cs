/*
 * Spawns a shield prefab on the Canvas for the down or up player when that player's saved wallet
 * covers the prefab's shield_price, and destroys it on request. The birth_* methods differ in
 * which component supplies the price (shield_object or shield_object_single_player), the tag, the
 * 180-degree rotation for the up side, and whether "down" or "up" is sent with the current time.
 * Both sides share one shield_priv reference, so death_down and death_up each destroy whichever
 * shield was spawned last.
 */
using UnityEngine;
using UnityEngine.UI;


[System.Serializable]
public class shield_btn : MonoBehaviour
{
	public GameObject shield_prefab;
	private GameObject shield_priv;
	private GameObject cn;
	public GameObject @base;

	public void Start()
	{
		// The canvas is found by name here, so Start must run before any birth_* call.
		cn = GameObject.Find("Canvas");
	}

	public void Update()
	{
	}

	public void birth_down()
	{
		if (PlayerPrefs.GetFloat("wallet_down") >= (shield_prefab.GetComponent(typeof(shield_object)) as shield_object).shield_price)
		{
			shield_priv = Instantiate(shield_prefab, Vector3.zero, Quaternion.Euler(0, 0, 0)) as GameObject;
			shield_priv.transform.SetParent(cn.transform);
			// Sibling index 1 draws the shield above the canvas's first child and under every
			// later one.
			shield_priv.transform.SetSiblingIndex(1);
			shield_priv.transform.tag = "shield_down";
			shield_priv.transform.localScale = Vector3.one;
			// Centred horizontally (Screen.width / 2, integer division) at the height of @base.
			shield_priv.transform.position = new Vector3(Screen.width / 2, @base.transform.position.y, 0);
			// The spawn time goes to the shield's down handler.
			shield_priv.SendMessage("down", Time.time);
		}
	}

	public void birth_down_single()
	{
		if (PlayerPrefs.GetFloat("wallet_down") >= (shield_prefab.GetComponent(typeof(shield_object_single_player)) as shield_object_single_player).shield_price)
		{
			shield_priv = Instantiate(shield_prefab, Vector3.zero, Quaternion.Euler(0, 0, 0)) as GameObject;
			shield_priv.transform.SetParent(cn.transform);
			shield_priv.transform.SetSiblingIndex(1);
			shield_priv.transform.tag = "shield_down";
			shield_priv.transform.localScale = Vector3.one;
			shield_priv.transform.position = new Vector3(Screen.width / 2, @base.transform.position.y, 0);
			shield_priv.SendMessage("down", Time.time);
		}
	}

	public void death_down()
	{
		Destroy(shield_priv);
	}

	public void birth_up()
	{
		if (PlayerPrefs.GetFloat("wallet_up") >= (shield_prefab.GetComponent(typeof(shield_object)) as shield_object).shield_price)
		{
			shield_priv = Instantiate(shield_prefab, Vector3.zero, Quaternion.Euler(0, 0, 180)) as GameObject;
			shield_priv.transform.SetParent(cn.transform);
			shield_priv.transform.SetSiblingIndex(1);
			shield_priv.transform.tag = "shield_up";
			shield_priv.transform.localScale = Vector3.one;
			shield_priv.transform.position = new Vector3(Screen.width / 2, @base.transform.position.y, 0);
			shield_priv.SendMessage("up", Time.time);
		}
	}

	public void birth_up_single()
	{
		if (PlayerPrefs.GetFloat("wallet_up") >= (shield_prefab.GetComponent(typeof(shield_object_single_player)) as shield_object_single_player).shield_price)
		{
			shield_priv = Instantiate(shield_prefab, Vector3.zero, Quaternion.Euler(0, 0, 180)) as GameObject;
			shield_priv.transform.SetParent(cn.transform);
			shield_priv.transform.SetSiblingIndex(1);
			shield_priv.transform.tag = "shield_up";
			shield_priv.transform.localScale = Vector3.one;
			shield_priv.transform.position = new Vector3(Screen.width / 2, @base.transform.position.y, 0);
			shield_priv.SendMessage("up", Time.time);
		}
	}

	public void death_up()
	{
		Destroy(shield_priv);
	}
}
