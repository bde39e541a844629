/*
 * Keeps the screen awake and sizes and centres the camera so one world unit spans one screen
 * pixel, with the view's bottom-left corner at the world origin.
 */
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
        // For a 1080x1920 screen the camera sits at (540, 960), so the view spans 0 to 1080 by 0
        // to 1920.
        cm2.transform.position = new Vector3(Screen.width / 2f, Screen.height / 2f, -99);
    }
    public virtual void Update()
    {
    }
}
