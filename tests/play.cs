using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

//Loads the levels as the start builds them, and plays them as a player would
public static class play
{
    public static void load(string level)
    {
        levels.register();
        // Game over leaves Time.timeScale at 0.001, so each load starts again at full speed.
        Time.timeScale = 1;
        // No finger from an earlier test stays down.
        Input.set_fingers();
        Application.LoadLevel(level);
        // One frame lets the level build itself before any assert.
        Application.run(0);
    }

    public static T get<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    public static string text(string name)
    {
        return get<Text>(name).text;
    }

    public static void send(string name, string method)
    {
        GameObject.Find(name).SendMessage(method);
    }

    public static T[] all<T>()
    {
        return (T[])(object)UnityEngine.Object.FindObjectsOfType(typeof(T));
    }

    public static GameObject[] tagged(string tag)
    {
        // Only active_rocket objects are searched, so the tag picks rockets alone.
        return all<active_rocket>().Select(r => r.gameObject).Where(g => g.tag == tag).ToArray();
    }

    //Fingers down at these points for that long
    public static void touch(float seconds, params float[] xy)
    {
        // The values are read as x,y pairs; an odd last value is dropped.
        Input.set_fingers(Enumerable.Range(0, xy.Length / 2).Select(i => new Vector2(xy[2 * i], xy[2 * i + 1])).ToArray());
        Application.run(seconds);
    }

    public static void tap(float x, float y)
    {
        touch(0, x, y);
        touch(0);
    }

    //Plays frames until the condition holds, for at most that many seconds
    public static bool until(Func<bool> condition, float seconds)
    {
        // This runs at 60 frames a second, so 2.6 s gives at most 156 frames.
        for (int i = 0; i < seconds * 60; i++)
        {
            if (condition()) return true;
            Application.run(0);
        }
        // The condition is checked once more after the last frame.
        return condition();
    }
}
