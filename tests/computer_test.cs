/*
 * Plays the single-player level through play and checks the computer opponent's three behaviours:
 * launching a rocket of a chosen type, repairing its houses, and raising a shield. Wallets are set
 * through PlayerPrefs plus a tap, time moves with Application.run or play.until, and rockets are
 * found by their tag.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

//The computer's side of the single-player level
public class computer_test
{
    //A touch away from the pads: the controller takes both wallets from the saved values
    private static void wallets(float down, float up)
    {
        PlayerPrefs.SetFloat("wallet_down", down);
        PlayerPrefs.SetFloat("wallet_up", up);
        play.tap(360, 640);
    }

    [Fact]
    public void the_computer_picks_a_type_and_launches_from_its_zone_when_it_can_pay()
    {
        play.load("single_player");
        Assert.True(play.until(() => play.tagged("rocket_up").Any(), 2.6f));
        GameObject rocket = Assert.Single(play.tagged("rocket_up"));
        // The eighth character of the rocket's name is read as its type digit.
        int type = rocket.name[7] - '0';
        Assert.True(play.get<Toggle>("type_up_" + type).isOn);
        // The wallet reads 10 less twice the type: type 2 leaves "6.00 B".
        Assert.Equal((10 - 2 * type).ToString("F2") + " B", play.text("money_up"));
        Assert.InRange(rocket.transform.position.x, 0, 720);
        // The launch point lies across the full 720 width but within the band from 975 to 1085 in
        // y.
        Assert.InRange(rocket.transform.position.y, 975, 1085);

        // With the computer's wallet at 0, no rocket beyond those already flying may appear in the
        // next 2.6 s.
        wallets(10, 0);
        GameObject[] before = play.tagged("rocket_up");
        Application.run(2.6f);
        Assert.Empty(play.tagged("rocket_up").Except(before));
    }

    [Fact]
    public void the_computer_repairs_when_four_of_its_houses_are_under_half()
    {
        play.load("single_player");
        wallets(10, 100);
        for (int i = 1; i <= 3; i++) play.get<Image>("house_up_" + i).fillAmount = 0.4f;
        Application.run(2.6f);
        Assert.True(PlayerPrefs.GetFloat("wallet_up") < 100);
        // The spent money shows the computer was playing, yet house 1 stays at 0.4 while only
        // three houses are low.
        Assert.Equal(0.4f, play.get<Image>("house_up_1").fillAmount);
        play.get<Image>("house_up_4").fillAmount = 0.4f;
        // A fourth low house starts a repair: house 1 goes from 0.4 to 0.9, while house 2 is still
        // at 0.4.
        Assert.True(play.until(() => play.get<Image>("house_up_1").fillAmount == 0.9f, 2.6f));
        Assert.Equal(0.4f, play.get<Image>("house_up_2").fillAmount);
    }

    [Fact]
    public void the_computer_raises_its_shield_for_3_s_when_seven_player_rockets_fly()
    {
        play.load("single_player");
        active_rocket rocket = play.get<rocket_control_single_player>("EventSystem").rocket1.GetComponent<active_rocket>();
        // A slow rocket with high resistance keeps the player's rockets in flight long enough for
        // seven to be counted at once.
        rocket.speed = 50;
        rocket.resistance = 2;
        wallets(100, 100);
        foreach (float x in new[] { 60, 180, 300, 420, 540, 660 }) play.tap(x, 250);
        Assert.True(play.until(() => play.get<Collider2D>("pad_down_1").enabled, 1));
        // Pad 1 has unlocked, so a second tap there makes the seventh rocket.
        play.tap(60, 250);
        Assert.Equal(7, play.tagged("rocket_down").Length);
        Assert.True(play.until(() => GameObject.Find("shield(Clone)") != null, 7));
        Assert.Equal("shield_up", GameObject.Find("shield(Clone)").tag);
        float raised = Time.time;
        Assert.True(play.until(() => GameObject.Find("shield(Clone)") == null, 3.5f));
        // The shield must last 3 s, within a tenth of a second either way.
        Assert.InRange(Time.time - raised, 2.9f, 3.1f);
    }
}
