// The host's part, which Unity plays in the game: it builds the two scenes in code (Scenes, below,
// shared with the tests), fills the Inspector's fields, runs frames on the stand-in, presses a
// player's buttons and prints what the engine does and sees.
using System;
using System.Linq;
using UnityEngine;
using static Scenes;
using static UnityEngine.Engine;

// Run(3) is 150 frames of 0.02 s, and the first of them calls Start on every active script.
var (menu, settings) = Menu();
Run(3);
menu.OpenSettings();
// The settings object was inactive, so its scripts get their first frame, and their Start, only
// now; the toggles are read after it.
Frame();
Console.WriteLine("Quality toggle on: " + Array.FindIndex(settings.qualityLevel, t => t.isOn));
settings.SetQualityPrefs(2);
settings.CloseSettings();
menu.OpenWebsite();
menu.LoadScene("Game");

// Reset destroys every object of the menu scene and sets the clock back to 0 before the game scene
// is built.
Reset();
StartSettings start = Game();
Run(1);
start.StartWith(1);
Run(10);
// Objects without a Renderer give null, which Max skips; if no object has one, Max gives null and
// the alpha falls back to 0.
float alpha = Scene.Max(o => o.GetComponent<Renderer>()?.material.color.a) ?? 0;
Console.WriteLine($"Pests left: {Scene.Count(o => o.GetComponent<Maggot>() != null)}; splat marks: {SplatMark.splatMarkTotal}, faded to alpha {alpha:0.00} at most");
menu.Exit();

public static class Scenes
{
    public static GameObject Make(string name, float x = 0, float z = 0, float radius = 0, bool active = true)
    {
        var o = new GameObject(name);
        o.transform.position = new Vector3(x, 0, z);
        if (radius > 0) o.AddComponent<SphereCollider>().radius = radius;
        o.SetActive(active);
        return o;
    }

    public static (MainMenu, SettingsMenu) Menu()
    {
        MainMenu menu = Make("Main menu").AddComponent<MainMenu>();
        // Made inactive, so the settings script stays out of the frames until the menu shows it.
        menu.settings = Make("Settings", active: false);
        SettingsMenu settings = menu.settings.AddComponent<SettingsMenu>();
        // Toggle i is made for quality level i, so a toggle's index is the level it stands for.
        settings.qualityLevel = new[] { 0, 1, 2 }.Select(i => Make("Quality " + i).AddComponent<UnityEngine.UI.Toggle>()).ToArray();
        Make("Logo").AddComponent<SimpleRotate>().rotateSpeed = 90;
        GameObject worm = Make("White worm");
        worm.AddComponent<WhiteWorm>().animator = worm.AddComponent<Animator>();
        // Die sits 8 units along +x with radius 1, and the maggot, turned 90° about up, faces (1,
        // 0, 0), so their colliders meet once the centres are 1.5 apart.
        Make("Die", 8, 0, 1);
        GameObject maggot = Make("Menu maggot", 0, 0, 0.5f);
        maggot.transform.Rotate(Vector3.up * 90);
        maggot.AddComponent<UnityEngine.AI.NavMeshAgent>();
        maggot.AddComponent<MenuMaggot>();
        return (menu, settings);
    }

    // A prefab is kept out of the scene.
    public static GameObject SplatMarkPrefab(float fadeSpeed)
    {
        GameObject o = Make("Splat mark");
        // Outside the scene it gets no Start, Update or trigger, while each Instantiate copy joins
        // the scene.
        Engine.Scene.Remove(o);
        o.AddComponent<Renderer>().sharedMaterial.color = new Color(1, 1, 1, 1);
        o.AddComponent<SplatMark>().fadeSpeed = fadeSpeed;
        return o;
    }

    public static StartSettings Game()
    {
        StartSettings start = Make("Start").AddComponent<StartSettings>();
        start.startBackdrop = new[] { Make("Backdrop 0"), Make("Backdrop 1") };
        Mine mine = Make("Mine", 0, 0, 1).AddComponent<Mine>();
        (mine.maggotLayer, mine.snapSound) = (1 << 8, mine.gameObject.AddComponent<AudioSource>());
        (mine.teslaEffect, mine.model) = (Make("Tesla effect", active: false), Make("Mine model"));
        TeslaCoil coil = Make("Tesla coil", 20, 0, 3).AddComponent<TeslaCoil>();
        (coil.teslaCollider, coil.zapSound, coil.zaps) = (coil.GetComponent<SphereCollider>(), coil.gameObject.AddComponent<AudioSource>(), 2);
        (coil.bolt, coil.lightningEnd) = (Make("Bolt", active: false), Make("Bolt end", 20));
        (coil.smoke, coil.particles) = (Make("Smoke", active: false), Make("Particles"));
        GameObject mark = SplatMarkPrefab(0.05f);
        // Layer 8 matches the mine's mask 1 << 8, so the layer-0 pest, one unit from the mine,
        // falls outside it; the last three sit 1 or 2 units from the coil, inside its 3-unit
        // radius plus their own 0.3.
        foreach (var (name, x, z, layer) in new[] { ("at the mine", 0.5f, 0f, 8), ("in the blast", 0, 2.5f, 8), ("on another layer", -1, 0, 0),
            ("out of reach", 10, 0, 8), ("at the coil", 21, 0, 8), ("next at the coil", 18, 0, 8), ("third at the coil", 19, 0, 8) })
        {
            GameObject pest = Make("Pest " + name, x, z, 0.3f);
            (pest.tag, pest.layer) = ("Enemy", layer);
            pest.AddComponent<Maggot>().splatMark = mark;
        }
        return start;
    }
}
