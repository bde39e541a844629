using UnityEngine;

//Script fits main camera
[System.Serializable]
public class main_camera : MonoBehaviour
{
    private Camera cm2;
    public virtual void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        cm2 = (Camera)GetComponent(typeof(Camera));
        //Fit camera to screen size
        cm2.orthographicSize = Screen.height / 2f;
        float f = Screen.width / 2f;
        Vector3 vg = (cm2).transform.position;
        float value;
        vg.x = value = f;
        (cm2).transform.position = vg;
        f = Screen.height / 2f;
        vg = (cm2).transform.position;
        vg.y = value = f;
        (cm2).transform.position = vg;
        f = -99;
        vg = (cm2).transform.position;
        vg.z = value = f;
        (cm2).transform.position = vg;
    }
    public virtual void Update()
    {
    }
    public virtual void Main()
    {
    }
}
