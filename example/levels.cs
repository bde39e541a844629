// The host's part of the engine: builds the three levels that level_load names from the game's own
// components, with blank placeholder art and silent clips.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds each level's objects directly into the scene. Every builder starts with common(), which
/// also resets the watched list that Program reports on.
/// </summary>
public static class levels
{
    //Objects whose showing and hiding the start prints
    public static List<GameObject> watched = new List<GameObject>();

    /// <summary>
    /// This must run before the first Application.LoadLevel, because LoadLevel throws for a name it
    /// does not know. The two game entries are lambdas, so the scene is built only when that level
    /// is loaded.
    /// </summary>
    public static void register()
    {
        Application.levels["menu"] = menu;
        Application.levels["main_scene"] = () => game(false);
        Application.levels["single_player"] = () => game(true);
    }

    /// <summary>
    /// The GameObject constructor already adds the object as a scene root at (x, y, 0). With a null
    /// parent it stays a root; otherwise it is moved under parent.
    /// </summary>
    private static GameObject make(string name, Transform parent, float x, float y)
    {
        GameObject g = new GameObject(name);
        g.transform.position = new Vector3(x, y, 0);
        if (parent != null) g.transform.SetParent(parent);
        return g;
    }

    /// <summary>
    /// Program's shown map treats an unseen object as hidden. So an object watched as active prints
    /// "shown" after the first command. One watched as inactive prints nothing until it is first
    /// activated.
    /// </summary>
    private static GameObject watch(GameObject g, bool active)
    {
        g.SetActive(active);
        watched.Add(g);
        return g;
    }

    /// <summary>
    /// The collider is a box of width by height centred on the object's position, so box(g, 100,
    /// 60) covers 50 units left and right and 30 up and down.
    /// </summary>
    private static void box(GameObject g, float width, float height)
    {
        g.AddComponent<Collider2D>().size = new Vector2(width, height);
    }

    /// <summary>
    /// The clip only has a length. After Play, the source reports isPlaying for that many seconds
    /// of game time.
    /// </summary>
    private static AudioSource sound(GameObject g, float length)
    {
        AudioSource source = g.AddComponent<AudioSource>();
        source.clip = new AudioClip { length = length };
        return source;
    }

    /// <summary>
    /// Each frame is a separate blank Texture. Callers get an array of count distinct objects.
    /// </summary>
    private static Texture[] frames(int count)
    {
        return Enumerable.Range(0, count).Select(i => new Texture()).ToArray();
    }

    /// <summary>
    /// watched is cleared first because LoadLevel empties the scene but not this list. Otherwise
    /// objects from the previous level would still be printed. With the default 720 by 1280 screen,
    /// the Canvas and the internet alert sit at (360, 640).
    /// </summary>
    private static Transform common()
    {
        watched.Clear();
        new GameObject("Main Camera").AddComponent<Camera>().gameObject.AddComponent<main_camera>();
        Transform cn = make("Canvas", null, Screen.width / 2f, Screen.height / 2f).AddComponent<Canvas>().transform;
        GameObject music = new GameObject("music");
        music.AddComponent<music_play_sound>().music = sound(music, 120);
        watch(make("internet_alert", cn, Screen.width / 2f, Screen.height / 2f), true).AddComponent<internet_connection_test>();
        new GameObject("level_load").AddComponent<level_load>();
        return cn;
    }

    /// <summary>
    /// The two toggles are handed to sounds_settings before any frame runs, so they are set by the
    /// time its Start is called.
    /// </summary>
    private static void menu()
    {
        Transform cn = common();
        sounds_settings settings = new GameObject("sounds_settings").AddComponent<sounds_settings>();
        settings.music_toggle = make("music_toggle", cn, 0, 0).AddComponent<Toggle>();
        settings.effects_toggle = make("effects_toggle", cn, 0, 0).AddComponent<Toggle>();
    }

    /// <summary>
    /// The rocket is a prefab outside the scene, and play copies it with Instantiate. For types 1,
    /// 2 and 3: speed is 200, 150 and 100; force and resistance are 0.5, 1 and 1.5; price is 2, 4
    /// and 6; refresh is 0.02, 0.01 and about 0.0067. type must not be 0, since refresh divides by
    /// it.
    /// </summary>
    private static GameObject rocket(int type, GameObject blast)
    {
        GameObject r = GameObject.prefab("rocket_" + type);
        r.layer = 8;
        r.AddComponent<Image>();
        r.AddComponent<Rigidbody2D>();
        box(r, 20, 40);
        active_rocket a = r.AddComponent<active_rocket>();
        a.speed = 250 - 50 * type;
        a.explosion = blast;
        a.force = a.resistance = 0.5f * type;
        a.intensity_curve = 5;
        a.price = 2 * type;
        a.refresh = 0.02f / type;
        return r;
    }

    //Two-player or single-player: six houses a side, pads toward the middle, the zone markers, the prefabs
    private static void game(bool single)
    {
        Transform cn = common();
        // Both values are ints. The positions below that halve them divide by 2f so that odd sizes
        // keep the half unit.
        int W = Screen.width, H = Screen.height;
        // One explosion prefab is shared by all three rockets.
        GameObject blast = GameObject.prefab("explosion");
        blast.AddComponent<RawImage>();
        explosion blast_script = blast.AddComponent<explosion>();
        blast_script.explosion_animation = frames(6);
        blast_script.explosion_sound = sound(blast, 1);
        GameObject[] rockets = { rocket(1, blast), rocket(2, blast), rocket(3, blast) };
        GameObject small = GameObject.prefab("small_txt");
        small.AddComponent<Text>();
        small.AddComponent<small_txt_script>().speed = 0.05f;
        // The text copies start at zero width and height.
        small.transform.localScale = new Vector3(0, 0, 1);
        GameObject smoke = GameObject.prefab("smoke");
        smoke.AddComponent<RawImage>();
        smoke.AddComponent<animation_smoke>().smoke_animations = frames(4);
        GameObject shield = GameObject.prefab("shield");
        shield.AddComponent<Image>();
        box(shield, W, 40);
        // The single-player and two-player components are different types. dynamic lets the same
        // field assignments run on either, and a field missing from one type fails only at run
        // time.
        dynamic guard = single ? shield.AddComponent<shield_object_single_player>() : (Component)shield.AddComponent<shield_object>();
        guard.shield_price = 1f;
        guard.resistance = 1f;

        GameObject es = new GameObject("EventSystem");
        es.AddComponent<EventSystem>();
        population people = es.AddComponent<population>();
        people.repair_price = 1;
        people.ak = 12;
        // The controller, population and EventSystem share the EventSystem object, which is also
        // what each rocket_type receives as eventSystem.
        dynamic control = single ? es.AddComponent<rocket_control_single_player>() : (Component)es.AddComponent<rocket_control>();
        control.repair_value = 0.5f;
        control.increase_money = 0.1f;
        control.increase_people = 0.05f;
        control.rocket1 = rockets[0];
        control.rocket2 = rockets[1];
        control.rocket3 = rockets[2];
        control.cn = cn.GetComponent<Canvas>();
        control.money = 10f;
        control.money_sound = sound(es, 1);
        //Each controller reads its markers the other way round for the down zone
        GameObject low = make("bod_down_low", cn, 0, 200), high = make("bod_down_high", cn, W, 300);
        // In single-player, bod_down_1 is the low marker at (0, 200). In two-player it is the high
        // one at (W, 300).
        control.bod_down_1 = single ? low : high;
        control.bod_down_2 = single ? high : low;
        // With H = 1280, the up markers sit at (0, 980) and (720, 1080), mirroring the down pair.
        control.bod_up_1 = make("bod_up_1", cn, 0, H - 300);
        control.bod_up_2 = make("bod_up_2", cn, W, H - 200);
        // Both game-over objects start hidden and are watched, so Program prints them when the
        // controller shows one.
        control.game_over_down = watch(make("game_over_down", cn, W / 2f, H / 2f), false);
        control.game_over_up = watch(make("game_over_up", cn, W / 2f, H / 2f), false);
        foreach (string side in new[] { "down", "up" })
        {
            bool down = side == "down";
            Text money = make("money_" + side, cn, 0, 0).AddComponent<Text>();
            Text price = make("price_" + side, cn, 0, 0).AddComponent<Text>();
            Text popul = make("population_" + side, cn, 0, 0).AddComponent<Text>();
            if (down) { control.money_txt_down = money; control.price_txt_down = price; people.population_txt_down = popul; }
            else { control.money_txt_up = money; control.price_txt_up = price; people.population_txt_up = popul; }
            // Houses sit 150 from their own edge, at y = 150 for down and 1130 for up with H =
            // 1280. toward moves each pad 100 toward the middle.
            float y = down ? 150 : H - 150, toward = down ? 100 : -100;
            for (int i = 0; i < 6; i++)
            {
                // This centres house i in one sixth of the width: with W = 720, the x values are
                // 60, 180, 300, 420, 540 and 660.
                float x = W * (i + 0.5f) / 6;
                GameObject h = make("house_" + side + "_" + (i + 1), cn, x, y);
                h.tag = "red_zone_" + side + "_base";
                h.AddComponent<Image>();
                box(h, 100, 100);
                GameObject pad = make("pad_" + side + "_" + (i + 1), h.transform, x, y + toward);
                pad.tag = "amount";
                pad.AddComponent<Image>();
                box(pad, 100, 60);
                // The slider is a child of the house, starts hidden and is watched.
                GameObject bar = watch(make("slider_" + side + "_" + (i + 1), h.transform, x, y), false);
                bar.AddComponent<Slider>();
                bar.AddComponent<slider_control>();
                dynamic home = single ? h.AddComponent<house_single_player>() : (Component)h.AddComponent<house>();
                // Integer division groups the houses in pairs: houses 1 and 2 get group 0, 3 and 4
                // group 1, and 5 and 6 group 2. The cast picks the enum type the mode's house
                // component expects.
                home.houseType = single ? (dynamic)(PopulationGroupS)(i / 2) : (PopulationGroup)(i / 2);
                home.small_txt = small;
                home.cash_txt = money;
                home.smoke_animation = smoke;
                home.slider = bar.GetComponent<Slider>();
                // Only the first house of the up side is given to the single-player controller.
                if (single && !down && i == 0) control.house = h;
            }
            // All three toggles are created before any rocket_type component, so each button's
            // script can be handed all three.
            Toggle[] toggles = new Toggle[3];
            GameObject[] buttons = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                buttons[i] = make("type_" + side + "_" + (i + 1), cn, 0, 0);
                toggles[i] = buttons[i].AddComponent<Toggle>();
            }
            for (int i = 0; i < 3; i++)
            {
                dynamic type = single ? buttons[i].AddComponent<rocket_type_single_player>() : (Component)buttons[i].AddComponent<rocket_type>();
                //rocket_type_single_player sets its type in each choosen_* itself
                if (!single) type.rocketType = (RocketType)i;
                type.eventSystem = es;
                type.rocket_btn_1 = toggles[0];
                type.rocket_btn_2 = toggles[1];
                type.rocket_btn_3 = toggles[2];
                type.price_txt = price;
                // Each button's script gets its own rocket in rocket1: button i gets the type i+1
                // prefab.
                type.rocket1 = rockets[i];
            }
            // This runs after every button is wired, so the first type starts selected.
            toggles[0].isOn = true;
            shield_btn button = make("shield_btn_" + side, cn, 0, 0).AddComponent<shield_btn>();
            button.shield_prefab = shield;
            // The shield base is centred horizontally, 380 from the side's edge: y = 380 down, 900
            // up with H = 1280.
            button.@base = make("shield_base_" + side, cn, W / 2f, down ? 380 : H - 380);
            // Only the up side's first type button and shield button go to the single-player
            // controller.
            if (single && !down)
            {
                control.button_rocket = buttons[0];
                control.shield = button.gameObject;
            }
        }
        // Four boxes ring the screen 60 beyond each edge. For example, top spans y from H+10 to
        // H+110 and x from -100 to W+100, so the corners are covered too.
        foreach ((string name, float x, float y, float w, float h) in new[] { ("top", W / 2f, H + 60f, W + 200f, 100f), ("bottom", W / 2f, -60f, W + 200f, 100f), ("left", -60f, H / 2f, 100f, H + 200f), ("right", W + 60f, H / 2f, 100f, H + 200f) })
        {
            GameObject hide = make("hider_" + name, cn, x, y);
            box(hide, w, h);
            hide.AddComponent<hider>();
        }
    }
}
