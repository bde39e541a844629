/*
 * Tracks two population figures, up and down, which both start at the ak ceiling and are shown in
 * two Text fields as millions with two decimals. Losses subtract a fixed amount, growth scales by
 * the current value and is clipped to ak, and the sent methods pass a value back to a caller by
 * message.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class population : MonoBehaviour
{
	public float repair_price;
	public float ak;
	public Text population_txt_down;
	public Text population_txt_up;
	private float population_down;
	private float population_up;

	public void Start()
	{
		population_down = ak;
		population_up = ak;
		population_txt_down.text = population_down.ToString("F2") + " M";
		population_txt_up.text = population_up.ToString("F2") + " M";
	}

	public void Update()
	{
	}

	public void popul_up_minus(float force)
	{
		population_up -= force;
		population_txt_up.text = population_up.ToString("F2") + " M";
	}

	public void popul_up_plus(float force)
	{
		// Growth is proportional. With population_up 2, force 0.5 and ak 2.5, the value becomes 3
		// and is then clipped to 2.5. A value of 0 stays 0.
		population_up += (population_up * force);
		if (population_up > ak)
			population_up = ak;
		population_txt_up.text = population_up.ToString("F2") + " M";
	}

	public void popul_up_sent(GameObject sender)
	{
		// The sender receives the current float through a method named up_write. By default,
		// SendMessage logs an error if sender has no such method.
		sender.SendMessage("up_write", population_up);
	}

	public void popul_down_minus(float force)
	{
		population_down -= force;
		population_txt_down.text = population_down.ToString("F2") + " M";
	}

	public void popul_down_plus(float force)
	{
		population_down += (population_down * force);
		if (population_down > ak)
			population_down = ak;
		population_txt_down.text = population_down.ToString("F2") + " M";
	}

	public void popul_down_sent(GameObject sender)
	{
		sender.SendMessage("down_write", population_down);
	}
}
