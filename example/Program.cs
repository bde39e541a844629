// The start: loads the menu, then plays the game on the commands read from standard input
// (touch X Y [X Y], release, press NAME METHOD, flip NAME, wait SECONDS), printing after each the game
// time, each Text whose text changed and each watched object that was shown or hidden.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class program
{
    public static void Main()
    {
        levels.register();
        Application.LoadLevel("menu");
        var texts = new Dictionary<Text, string>();
        var shown = new Dictionary<GameObject, bool>();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) continue;
            if (w[0] == "touch") Input.set_fingers(Enumerable.Range(0, w.Length / 2).Select(i => new Vector2(float.Parse(w[2 * i + 1]), float.Parse(w[2 * i + 2]))).ToArray());
            else if (w[0] == "release") Input.set_fingers();
            else if (w[0] == "press") GameObject.Find(w[1]).SendMessage(w[2]);
            else if (w[0] == "flip") ((Toggle)GameObject.Find(w[1]).GetComponent(typeof(Toggle))).isOn ^= true;
            else if (w[0] == "wait") Application.run(float.Parse(w[1]));
            Console.WriteLine("time " + Time.time.ToString("F2"));
            foreach (Text t in UnityEngine.Object.FindObjectsOfType(typeof(Text)))
                if (texts.GetValueOrDefault(t, "") != t.text) Console.WriteLine(t.gameObject.name + ": " + (texts[t] = t.text));
            foreach (GameObject g in levels.watched)
                if (shown.GetValueOrDefault(g) != g.activeSelf) Console.WriteLine(g.name + ((shown[g] = g.activeSelf) ? " shown" : " hidden"));
        }
    }
}
