/*
 * Checks that loading the menu sizes the main camera from the screen at load: orthographic size
 * half the height, centred on the screen, with screen sleep turned off.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class camera_test
{
    [Fact]
    public void start_centres_the_camera_with_half_the_height_as_its_size()
    {
        Screen.width = 600;
        Screen.height = 1000;
        play.load("menu");
        // The screen changes after the load, so the asserted values show the camera kept the 600
        // by 1000 read at start.
        Screen.width = 720;
        Screen.height = 1280;
        Camera camera = play.get<Camera>("Main Camera");
        Assert.Equal(500, camera.orthographicSize);
        Assert.Equal(new Vector3(300, 500, -99), camera.transform.position);
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
    }
}
