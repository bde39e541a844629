/*
 * Plays the multiplayer and single-player levels and the menu through play, checking pad launches
 * and aiming by touch, the wallet check before a launch, sound settings carried from the menu into
 * a level, level loading with game time restored, and the internet alert. The last test points the
 * web proxy at a local TCP listener, so it can hold the connection check's request and answer it
 * by hand.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

//The levels as the start builds them: launching, sound settings, level loading, the internet alert
public class start_test
{
    [Theory]
    [InlineData("main_scene")]
    [InlineData("single_player")]
    public void a_touch_on_a_pad_launches_and_the_pad_unlocks_when_the_slider_is_full(string level)
    {
        play.load(level);
        // A touch on pad 1 of the down side pays the price of 2 from the 10 in the wallet, locks
        // the pad and shows its slider.
        play.touch(0.1f, 60, 250);
        Assert.Equal("8.00 B", play.text("money_down"));
        Assert.False(play.get<Collider2D>("pad_down_1").enabled);
        Assert.True(GameObject.Find("slider_down_1").activeSelf);
        GameObject rocket = Assert.Single(play.tagged("rocket_down"));
        // Moving the finger 50 right and 50 up from the touch turns the rocket to 315 degrees in
        // z.
        play.touch(0.1f, 110, 300);
        Assert.Equal(315, rocket.transform.rotation.eulerAngles.z, 1);
        // Lifting the finger sends the rocket off, so it ends up beyond the point where it was
        // touched.
        play.touch(0.2f);
        Assert.True(rocket.transform.position.x > 70 && rocket.transform.position.y > 260);
        // Within a second the slider fills: the pad unlocks and its slider is destroyed.
        Assert.True(play.until(() => play.get<Collider2D>("pad_down_1").enabled, 1));
        Assert.Null(GameObject.Find("slider_down_1"));
    }

    [Fact]
    public void a_launch_needs_the_wallet_to_cover_the_price()
    {
        play.load("main_scene");
        // Five taps on pads 1 to 5 cost 2 each, which takes the wallet from 10 to 0.
        for (int i = 0; i < 5; i++) play.tap(60 + 120 * i, 250);
        Assert.Equal("0.00 B", play.text("money_down"));
        // With nothing left, the sixth pad launches nothing and stays unlocked.
        play.tap(660, 250);
        Assert.Equal(5, play.tagged("rocket_down").Length);
        Assert.True(play.get<Collider2D>("pad_down_6").enabled);
    }

    [Fact]
    public void two_fingers_one_on_each_side_launch_and_aim_a_rocket_each()
    {
        play.load("main_scene");
        // One finger on each side: both wallets pay 2 at once.
        play.touch(0.1f, 60, 250, 660, 1030);
        Assert.Equal("8.00 B", play.text("money_down"));
        Assert.Equal("8.00 B", play.text("money_up"));
        // The up finger moves 50 left and 50 down, the mirror of the down one, giving 135 degrees.
        play.touch(0.1f, 110, 300, 610, 980);
        Assert.Equal(315, Assert.Single(play.tagged("rocket_down")).transform.rotation.eulerAngles.z, 1);
        Assert.Equal(135, Assert.Single(play.tagged("rocket_up")).transform.rotation.eulerAngles.z, 1);
    }

    [Fact]
    public void the_menu_toggles_switch_music_and_effects_off_and_on()
    {
        play.load("menu");
        foreach (string name in new[] { "music", "effects" })
        {
            // Each toggle is flipped and its handler is sent by name, which turns music and
            // effects off.
            play.get<Toggle>(name + "_toggle").isOn ^= true;
            play.send("sounds_settings", name + "_change");
        }
        play.send("level_load", "main_scene");
        Application.run(0);
        Assert.False(play.get<AudioSource>("music").isPlaying);
        // A rocket from each side is launched, to bring about an explosion whose sound can be
        // checked.
        play.tap(60, 250);
        play.tap(60, 1030);
        Assert.True(play.until(() => play.all<explosion>().Any(), 3));
        Assert.All(play.all<explosion>(), e => Assert.False(e.GetComponent<AudioSource>().isPlaying));

        play.send("level_load", "menu");
        Application.run(0);
        // Back in the menu each toggle keeps the flipped state, true for off; clearing it and
        // sending the handler turns the sound back on.
        foreach (string name in new[] { "music", "effects" })
        {
            Assert.True(play.get<Toggle>(name + "_toggle").isOn);
            play.get<Toggle>(name + "_toggle").isOn = false;
            play.send("sounds_settings", name + "_change");
        }
        play.send("level_load", "main_scene");
        Application.run(0);
        Assert.True(play.get<AudioSource>("music").isPlaying);
    }

    [Fact]
    public void the_buttons_load_the_levels_and_the_menu_restores_game_time()
    {
        play.load("menu");
        play.send("level_load", "main_scene");
        Assert.NotNull(play.get<rocket_control>("EventSystem"));
        // The name "single" loads the single-player level.
        play.send("level_load", "single");
        Assert.NotNull(play.get<rocket_control_single_player>("EventSystem"));
        // Pausing before going back to the menu must not leave the game time stopped there.
        play.send("EventSystem", "pause");
        play.send("level_load", "menu");
        Assert.NotNull(GameObject.Find("sounds_settings"));
        Assert.Null(GameObject.Find("EventSystem"));
        Assert.Equal(1, Time.timeScale);
    }

    //The level goes on while the network holds the check; an answer hides the alert
    [Fact]
    public void the_internet_alert_shows_until_the_connection_check_gets_an_answer()
    {
        // Port 0 lets the system pick a free port.
        TcpListener network = new TcpListener(IPAddress.Loopback, 0);
        network.Start();
        IWebProxy direct = WebRequest.DefaultWebProxy;
        // Every web request now goes to the listener, which leaves it unanswered until the loop
        // below replies.
        WebRequest.DefaultWebProxy = new WebProxy("http://localhost:" + ((IPEndPoint)network.LocalEndpoint).Port);
        List<TcpClient> requests = new List<TcpClient>();
        try
        {
            Stopwatch clock = Stopwatch.StartNew();
            play.load("menu");
            Application.run(1);
            // One second of play passes in under 10 s of real time, so the unanswered check does
            // not block the level.
            Assert.True(clock.Elapsed.TotalSeconds < 10);
            GameObject alert = GameObject.Find("internet_alert");
            Assert.True(alert.activeSelf);
            //Checks of levels loaded before may come first: each is answered
            Assert.True(SpinWait.SpinUntil(() =>
            {
                // Each pending connection is accepted, its request read and given an empty 200
                // reply; the loop gives up after 10000 ms.
                if (network.Pending())
                {
                    requests.Add(network.AcceptTcpClient());
                    requests.Last().GetStream().Read(new byte[4096]);
                    requests.Last().GetStream().Write(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 0\r\n\r\n"));
                }
                Application.run(0);
                return !alert.activeSelf;
            }, 10000));
        }
        finally
        {
            // The proxy, the listener and the clients are released even when an assertion fails,
            // so the later tests connect directly.
            WebRequest.DefaultWebProxy = direct;
            network.Stop();
            requests.ForEach(r => r.Dispose());
        }
    }
}
