using UnityEngine;

//COMMUNICATE WITH:  main_camera, ip_add
//Script loads level when is touched object collider
[System.Serializable]
public class level_load : MonoBehaviour
{
    public virtual void Start()
    {
    }
    public virtual void Update()
    {
    }
    //EXECUTE - LOAD main scene (Load IP address panel)
    public virtual void main_scene()
    {
        // Scene names must match scenes included in the build.
        Application.LoadLevel("main_scene");
    }
    //EXECUTE - LOAD menu scene
    //Submethods - restart values of timer to normal values
    public virtual void menu()
    {
        Application.LoadLevel("menu");
        // Restores the time scale that test_end lowers to 0.001. The other loads leave it
        // unchanged.
        Time.timeScale = 1;
    }
    //EXECUTE - LOAD - single player level
    public virtual void single()
    {
        Application.LoadLevel("single_player");
    }
}
