/*
 * Replays a timed script against the engine. For each usable line it steps frames until game time
 * reaches the line's time, then passes the action to the input feed or to the menu HUD, and it
 * stops at quit. Show prints an active Text or Image only when its value differs from the one kept
 * in shown, and it prints the car's state on every call.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

// The host's part: loads "Main" first and runs game time in frames of 0.02 s on the input script read from
// standard input, one line each: <seconds> <action> [args]. Once a game second it prints what changed on screen.
Scenes.Register();
Engine.LoadScene("Main");
var shown = new Dictionary<Object, string>();
int frames = 0;

void Show(float now)
{
    void Line(Object o, string value)
    {
        if (shown.TryGetValue(o, out var old) && old == value) return;
        shown[o] = value;
        Console.WriteLine($"[{now,7:F2}] {o.name}: {value}");
    }
    foreach (var text in Engine.Components<Text>()) Line(text, text.text);
    foreach (var image in Engine.Components<Image>()) Line(image, image.fillAmount.ToString("F2", CultureInfo.InvariantCulture));
    var car = Object.FindObjectOfType<Car>();
    if (car)
        Console.WriteLine($"[{now,7:F2}] Car at {car.transform.position} on {car.currentSegment.name}, lane {car.CurrentDirectionIndex}, lives {car.CarStats.currentLife}"
            + $"{(car.CarPrefab.activeSelf ? "" : ", hidden")}{(car.ShieldPrefab.activeSelf ? ", shield" : "")}; "
            + $"camera z {car.camera.transform.position.z:F2}; curve {Shader.GetGlobalFloat(Shader.PropertyToID("_CurveStrength"))}");
}

foreach (var line in Console.In.ReadToEnd().Split('\n'))
{
    var word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (word.Length < 2 || word[0].StartsWith("#")) continue;
    float Arg(int i) => word.Length > i ? float.Parse(word[i], CultureInfo.InvariantCulture) : 0;
    // For a line at 1.5 this steps 75 frames, until Time.time is 1.50. The 0.001 slack keeps float
    // rounding of frame × 0.02 from adding one more frame.
    while (Time.time < Arg(0) - 0.001f)
    {
        var now = Time.time;
        Engine.Step();
        // now is taken before Step, so each print carries the frame's start time. Show runs on
        // frames 0, 50, 100 and so on.
        if (frames++ % 50 == 0) Show(now);
    }
    switch (word[1])
    {
        case "key": Engine.PressKey(Enum.Parse<KeyCode>(word[2]), Arg(3)); break;
        case "mouse": Engine.ClickMouse((int)Arg(2)); break;
        case "touch": Engine.Touch(Arg(2), Arg(3), Arg(4)); break;
        case "click" when word[2] == "Play": Object.FindObjectOfType<MainSceneHUDManager>().PlayGame(); break;
        case "click" when word[2] == "Upgrade": Object.FindObjectOfType<MainSceneHUDManager>().UpdateLevel(); break;
        case "quit": return;
    }
}
