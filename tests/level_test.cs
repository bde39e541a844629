using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

//The game's rules, played in the levels as the start builds them
public class level_test
{
    [Fact]
    public void meeting_rockets_the_weaker_explodes_and_a_rocket_off_the_screen_is_removed()
    {
        play.load("main_scene");
        // Both fingers are in the same column, so the two rockets meet head on; the type 2 rocket
        // survives with its resistance worn down.
        play.send("type_down_2", "choosen_down_2");
        play.touch(0, 60, 250, 60, 1030);
        play.touch(0);
        active_rocket down = Assert.Single(play.tagged("rocket_down")).GetComponent<active_rocket>();
        Assert.True(play.until(() => play.tagged("rocket_up").Length == 0, 3));
        Assert.NotEmpty(play.all<explosion>());
        Assert.Contains(down.gameObject, play.tagged("rocket_down"));
        Assert.Equal(0.5f, down.resistance);

        // A second rocket is aimed up and to the left, away from the first, and then released.
        play.touch(0, 180, 250);
        GameObject aside = play.tagged("rocket_down").Single(r => r != down.gameObject);
        play.touch(0.1f, 130, 300);
        play.touch(0.2f);
        Assert.True(aside.transform.position.x < 170 && aside.transform.position.y > 260);
        Assert.True(play.until(() => !play.tagged("rocket_down").Contains(aside), 3));
        // It is removed only once it has left by the left edge.
        Assert.True(aside.transform.position.x < 20);
        Assert.True(System.Math.Abs(aside.transform.rotation.eulerAngles.z - 45) > 1);
    }

    [Theory]
    [InlineData("main_scene")]
    [InlineData("single_player")]
    public void a_hit_empties_the_house_by_its_type_and_an_emptied_house_smokes_and_is_locked(string level)
    {
        play.load(level);
        // An empty wallet keeps the up side from launching or repairing during the test.
        PlayerPrefs.SetFloat("wallet_up", 0);
        ((dynamic)play.get<MonoBehaviour>("house_up_2")).population_count = 0.1f;
        foreach (float x in new[] { 60, 180, 300 }) play.tap(x, 250);
        Assert.True(play.until(() => play.text("population_up") == "11.40 M", 5));
        Assert.Equal(0.75f, play.get<Image>("house_up_1").fillAmount);
        Assert.Equal(0.875f, play.get<Image>("house_up_3").fillAmount);
        Assert.Equal(0.75f, play.get<Image>("pad_up_1").color.g);
        Assert.Equal(new[] { "-0.10 M", "-0.25 M", "-0.25 M" }, play.all<small_txt_script>().Select(t => t.GetComponent<Text>().text).OrderBy(t => t));
        // The sound and texture of the explosions are checked a frame later.
        Application.run(0.1f);
        Assert.All(play.all<explosion>(), e => Assert.True(e.GetComponent<AudioSource>().isPlaying && e.GetComponent<RawImage>().texture != null));

        Assert.Equal(0, play.get<Image>("house_up_2").fillAmount);
        Assert.False(play.get<Collider2D>("house_up_2").enabled);
        Assert.False(play.get<Collider2D>("pad_up_2").enabled);
        Assert.NotNull(Assert.Single(play.all<animation_smoke>()).GetComponent<RawImage>().texture);
    }

    [Theory]
    [InlineData("main_scene")]
    [InlineData("single_player")]
    public void when_a_side_is_emptied_rockets_explode_and_its_game_over_shows_later(string level)
    {
        play.load(level);
        PlayerPrefs.SetFloat("wallet_up", 0);
        // Only house 1 keeps people, and only 0.1 M, so one hit empties the side.
        for (int i = 2; i <= 6; i++) play.get<Image>("house_up_" + i).fillAmount = 0;
        ((dynamic)play.get<MonoBehaviour>("house_up_1")).population_count = 0.1f;
        play.tap(60, 250);
        Application.run(1);
        // This rocket is still in flight when the side empties, so it must explode too.
        play.tap(660, 250);
        Assert.True(play.until(() => play.get<Image>("house_up_1").fillAmount == 0, 5));
        // One more frame lets the last explosions spawn.
        Application.run(0);
        Assert.Empty(play.tagged("rocket_down"));
        Assert.True(play.all<explosion>().Length >= 2);
        // GameObject.Find skips inactive objects, so the hidden panel is taken from
        // levels.watched.
        GameObject over_up = levels.watched.Single(g => g.name == "game_over_up");
        // The panel appears between 1.4 s and 1.55 s after the side empties.
        Application.run(1.4f);
        Assert.False(over_up.activeSelf);
        Application.run(0.15f);
        Assert.True(over_up.activeSelf);
        Assert.False(levels.watched.Single(g => g.name == "game_over_down").activeSelf);
        // Game over leaves the game nearly frozen rather than stopped.
        Assert.Equal(0.001f, Time.timeScale);
    }

    [Fact]
    public void wallets_grow_by_population_and_population_grows_only_while_undamaged()
    {
        play.load("main_scene");
        float start = Time.time;
        // Only the up side launches, so only the down side's houses are hit.
        play.tap(60, 1030);
        Application.run(3);
        // Each side earns 1.20 B in these 3 s: down goes from 10 to 11.20, and up goes from 8 to
        // 9.20 after paying 2 B.
        Assert.Equal("11.20 B", play.text("money_down"));
        Assert.Equal("9.20 B", play.text("money_up"));
        Assert.True(play.until(() => play.text("population_down") == "11.75 M", 3));
        // The damaged side's population must hold at 11.75 M until it is repaired.
        Application.run(start + 5.5f - Time.time);
        Assert.Equal("11.75 M", play.text("population_down"));
        play.send("house_down_1", "repair_down");
        Application.run(start + 6.5f - Time.time);
        Assert.Equal("11.37 B", play.text("money_down"));
        Application.run(start + 10.5f - Time.time);
        // Once repaired, the population grows back to 12.00 M.
        Assert.Equal("12.00 M", play.text("population_down"));
    }

    [Theory]
    [InlineData("main_scene")]
    [InlineData("single_player")]
    public void repair_spends_its_price_on_the_first_damaged_house_and_needs_the_money(string level)
    {
        play.load(level);
        play.get<Image>("house_down_3").fillAmount = 0.25f;
        play.get<Image>("house_down_5").fillAmount = 0.25f;
        // A repair fixes only the first damaged house (0.25 to 0.75) and costs 1 B.
        play.send("house_down_1", "repair_down");
        Assert.Equal(0.75f, play.get<Image>("house_down_3").fillAmount);
        Assert.Equal(0.25f, play.get<Image>("house_down_5").fillAmount);
        Assert.Equal("9.00 B", play.text("money_down"));
        // 0.5 B is less than the 1 B price, so nothing is repaired or spent.
        PlayerPrefs.SetFloat("wallet_down", 0.5f);
        play.send("house_down_1", "repair_down");
        Assert.Equal(0.25f, play.get<Image>("house_down_5").fillAmount);
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("wallet_down"));
    }

    [Theory]
    [InlineData("main_scene")]
    [InlineData("single_player")]
    public void the_type_toggles_choose_the_rocket_launched_next_and_show_its_price(string level)
    {
        play.load(level);
        // Choosing one type clears the others, and the price shown becomes 2 B × 3.
        play.send("type_down_3", "choosen_down_3");
        Assert.Equal(new[] { false, false, true }, new[] { 1, 2, 3 }.Select(i => play.get<Toggle>("type_down_" + i).isOn));
        Assert.Equal("6.00 B", play.text("price_down"));
        play.tap(60, 250);
        Assert.Equal("rocket_3(Clone)", Assert.Single(play.tagged("rocket_down")).name);
        Assert.Equal("4.00 B", play.text("money_down"));
        // In single_player the up side belongs to the computer, so there are no up toggles to
        // drive.
        if (level != "main_scene") return;
        play.send("type_up_2", "choosen_up_2");
        Assert.Equal("4.00 B", play.text("price_up"));
        play.tap(660, 1030);
        Assert.Equal("rocket_2(Clone)", Assert.Single(play.tagged("rocket_up")).name);
    }

    [Theory]
    [InlineData("main_scene", "birth_down")]
    [InlineData("single_player", "birth_down_single")]
    public void the_shield_is_charged_each_second_stops_weaker_rockets_and_fades(string level, string birth)
    {
        play.load(level);
        // Raising the shield costs 1 B at once and 1 B each second after. A type 1 launch then
        // takes 2 B more: 10, 9, 8, 6.
        play.send("shield_btn_down", birth);
        Application.run(0);
        GameObject shield = GameObject.Find("shield(Clone)");
        Assert.Equal("shield_down", shield.tag);
        Assert.Equal(new Vector3(360, 380, 0), shield.transform.position);
        Assert.Equal("9.00 B", play.text("money_down"));
        Application.run(1);
        Assert.Equal("8.00 B", play.text("money_down"));
        play.tap(660, 250);
        Assert.Equal("6.00 B", play.text("money_down"));
        Assert.Equal(1, shield.GetComponent<Image>().color.a);
        if (level == "main_scene")
        {
            // A type 1 rocket is stopped above the shield at y 380 and wears its resistance down
            // to 0.5 without fading it.
            play.tap(60, 1030);
            GameObject weaker = Assert.Single(play.tagged("rocket_up"));
            Assert.True(play.until(() => play.tagged("rocket_up").Length == 0, 4));
            Assert.True(weaker.transform.position.y > 380);
            Assert.Equal(0.5f, ((dynamic)shield.GetComponent<MonoBehaviour>()).resistance);
            Assert.Equal(1, shield.GetComponent<Image>().color.a);
            play.send("shield_btn_down", "death_down");
            Application.run(0);
            Assert.Null(GameObject.Find("shield(Clone)"));

            // A type 3 rocket passes through the shield and fades it instead.
            PlayerPrefs.SetFloat("wallet_down", 100);
            play.send("shield_btn_down", birth);
            play.send("type_up_3", "choosen_up_3");
            play.tap(180, 1030);
            shield = GameObject.Find("shield(Clone)");
            GameObject stronger = Assert.Single(play.tagged("rocket_up"));
            Assert.True(play.until(() => stronger.transform.position.y < 360, 8));
            Assert.True(shield.GetComponent<Image>().color.a < 1);
            Assert.Contains(stronger, play.tagged("rocket_up"));
        }
        // With no money the shield outlasts the next 2 s but disappears within 20 s.
        PlayerPrefs.SetFloat("wallet_down", 0);
        Application.run(2);
        Assert.NotNull(GameObject.Find("shield(Clone)"));
        Assert.True(play.until(() => GameObject.Find("shield(Clone)") == null, 20));
    }

    [Theory]
    [InlineData("main_scene")]
    [InlineData("single_player")]
    public void pause_stops_launches_and_flight_and_play_restores_them(string level)
    {
        play.load(level);
        play.tap(60, 250);
        GameObject rocket = Assert.Single(play.tagged("rocket_down"));
        // While paused, taps launch nothing and rockets move less than 1 unit.
        play.send("EventSystem", "pause");
        float y = rocket.transform.position.y;
        Application.run(1);
        play.tap(180, 250);
        Assert.Single(play.tagged("rocket_down"));
        Assert.True(rocket.transform.position.y - y < 1);
        play.send("EventSystem", "play");
        play.tap(180, 250);
        Assert.Equal(2, play.tagged("rocket_down").Length);
        Assert.True(rocket.transform.position.y - y > 1);
    }
}
