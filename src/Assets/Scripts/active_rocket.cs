using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//COMMUNICATE WITH: population.js
// Script for rocket in the air, check collison and curves
// Rocket flying up is checked for curve
// Rocket flying down is checked for collison
[System.Serializable]
public class active_rocket : MonoBehaviour
{
    //////////////// VALUES//////////////////////////////
    ///Velocity
    [Range(0, 200)]
    public float speed;
    ///Particle effect
    public GameObject explosion;
    //Impact value - take parts of population/houses and decrease resistance value
    [Range(0, 2)]
    public float force;
    //Curve parameters
    [Range(0, 20)]
    public float intensity_curve;
    //Value for taking get values of foreces from curve
    [Range(0, 2)]
    public float resistance;
    //Force of another rocket
    private float other_force;
    public float price;
    //Private values
    private Rigidbody2D rgd;
    private float position_y;
    /// <summary>
    /// Starts at 0, so curve() does nothing until second_step has measured how far the rocket moved
    /// since start_curve.
    /// </summary>
    private float rozdiel;
    private float vel;
    private GameObject cn;
    private GameObject explosion_priv;
    private float rotation_z;
    [Range(0, 0.1f)]
    public float refresh;
    //HELPER STATES
    //Using a few states for for king different kind of curves many simple curbes
    //2. state - Each time until difference is beetwen rocket position and the original point (start, when the collider was activate) define state

    //STATE SETTING
    //Start
    public virtual void Start()
    {
        // Must be set before start_curve, which reads the transform through rgd.
        rgd = (Rigidbody2D)GetComponent(typeof(Rigidbody2D));
        cn = GameObject.Find("Canvas");
        // Samples the spawn height and angle, then waits in second_step before any curving starts.
        start_curve();
    }
    //MOVE
    public virtual void Update()
    {
        // Velocity is reset every frame along the current facing, so the rotation applied by
        // curve() is what steers the rocket. Its speed stays constant.
        rgd.velocity = rgd.gameObject.transform.up * speed;
        curve();
    }
    //CheckCurve
    /// <summary>
    /// State to: Check difference between original position (starting position)
    /// </summary>
    public virtual IEnumerator second_step()
    {
        //Position_y - state 1
        yield return typeof(WaitForEndOfFrame);   //wait y position of rocket is down 
        //check if pos_y is same as original from state 1
        rozdiel = position_y - rgd.gameObject.transform.localPosition.y;
        // If the rocket has not yet moved 0.01 in y, the origin is sampled again and the wait
        // repeats. Once it has, rozdiel stays above 0.01 and curve() begins turning.
        if ((rozdiel < 0.01f) && (rozdiel > -0.01f)) start_curve();
    }
    //TERMINATION
    public virtual void OnTriggerEnter2D(Collider2D other)
    {
        // Only opposite tags interact. Each rocket runs this on its own, so both rockets apply the
        // other's force to themselves. A survivor keeps the reduced resistance: with resistance
        // 1.5, a force of 1 leaves 0.5, and a later force of 0.5 destroys it.
        if ((gameObject.tag == "rocket_up") && (other.gameObject.tag == "rocket_down"))
        {
            other_force = ((active_rocket)other.gameObject.GetComponent(typeof(active_rocket))).force;
            if (other_force >= resistance)
            {
                explosion_priv = (GameObject)Object.Instantiate(explosion, transform.position, transform.rotation);
                explosion_priv.transform.SetParent(cn.transform);
                // SetParent comes first so childCount includes the new explosion. The explosion is
                // then placed below the canvas's last five children.
                explosion_priv.transform.SetSiblingIndex(cn.transform.childCount - 5);
                Object.Destroy(gameObject);
            }
            else resistance -= other_force;
        }
        if ((other.gameObject.tag == "rocket_up") && (gameObject.tag == "rocket_down"))
        {
            other_force = ((active_rocket)other.gameObject.GetComponent(typeof(active_rocket))).force;
            if (other_force >= resistance)
            {
                explosion_priv = (GameObject)Object.Instantiate(explosion, transform.position, transform.rotation);
                explosion_priv.transform.SetParent(cn.transform);
                explosion_priv.transform.SetSiblingIndex(cn.transform.childCount - 5);
                Object.Destroy(gameObject);
            }
            else resistance -= other_force;
        }
    }
    //EXECUTE
    //Method checks rocket from it position 
    public virtual void curve()
    {
        //Check state if position_y is same as original in time "n"
        if (((Mathf.Abs(rozdiel) > 0.01f)) && (position_y < 0))
        {
            //CurveFunction - get y angle of rocket
            float ds = Mathf.SmoothDampAngle(rgd.gameObject.transform.localRotation.eulerAngles.z, rgd.gameObject.transform.localRotation.eulerAngles.z - rotation_z, ref vel, intensity_curve);
            //Set angle of rocket
            Quaternion pcq = rgd.gameObject.transform.localRotation;
            // Quaternion is a struct, so the edited copy has to be assigned back to the transform.
            Vector3 ev = pcq.eulerAngles;
            ev.z = ds;
            pcq.eulerAngles = ev;
            rgd.gameObject.transform.localRotation = pcq;
        }
        //Check state if position_y is same as original in time "n". rocket moving down
        else if ((Mathf.Abs(rozdiel) > 0.01f) && (position_y > 0))
        {
            //CurveFunction - get y angle of rocket
            float ds2 = Mathf.SmoothDampAngle(rgd.gameObject.transform.localRotation.eulerAngles.z, rgd.gameObject.transform.localRotation.eulerAngles.z - rotation_z + 180, ref vel, intensity_curve);
            //Set angle of rocket
            Quaternion pcq2 = rgd.gameObject.transform.localRotation;
            Vector3 ev2 = pcq2.eulerAngles;
            ev2.z = ds2;
            pcq2.eulerAngles = ev2;
            rgd.gameObject.transform.localRotation = pcq2;
        }
    }
    //EXECUTE
    //Method gets original position values and gives information, state 1
    public virtual void start_curve()
    {
        position_y = rgd.gameObject.transform.localPosition.y;
        rotation_z = rgd.gameObject.transform.localRotation.eulerAngles.z;
        StartCoroutine(second_step());
    }
}
