using UnityEngine;

//Script destroy rockets
//Cheking, Boundery collider for rocket up/down
[System.Serializable]
public class hider : MonoBehaviour
{
    /// <summary>
    /// Any collider entering this trigger is destroyed, whatever its tag.
    /// </summary>
    public virtual void Start()
    {
    }
    public virtual void Update()
    {
    }
    //Check collision, destroy rocket
    public virtual void OnTriggerEnter2D(Collider2D other)
    {
        //Destroy rocket
        Object.Destroy(other.gameObject);
    }
}
