using System.Linq;
using UnityEngine;
using Xunit;
using static Scenes;
using static UnityEngine.Engine;
using static Xunit.Assert;

// The engine's state is static, as in Unity, so each test starts from Reset.
public class GameTests
{
    public GameTests() => Reset();

    /// <summary>
    /// Find sees only active objects in the scene, so an inactive object counts as gone too.
    /// </summary>
    static bool Alive(string name) => GameObject.Find(name) != null;

    static void AliveThenGone(string name, float alive, float gone)
    {
        Run(alive);
        True(Alive(name));
        Run(gone);
        False(Alive(name));
    }

    static T StartGame<T>(string name)
    {
        StartSettings start = Game();
        Frame();
        start.StartWith(1);
        Frame();
        return GameObject.Find(name).GetComponent<T>();
    }

    [Fact]
    public void MainMenuLoadsQuitsShowsSettingsAndOpensWebsite()
    {
        var (menu, _) = Menu();
        menu.LoadScene("Game");
        menu.Exit();
        menu.OpenSettings();
        menu.OpenWebsite();
        // No frame has run, so no Start has logged anything and the log holds just these three
        // calls.
        Equal(new[] { "LoadScene Game", "Quit", "OpenURL http://www.studio.example/" }, Log);
        True(menu.settings.activeSelf);
    }

    [Fact]
    public void SettingsShowTheSavedQualityAndSaveANewOne()
    {
        // Reset leaves PlayerPrefs as they are, so the saved level is set here, before the
        // settings object gets its first frame.
        PlayerPrefs.SetInt("Quality", 1);
        var (menu, settings) = Menu();
        bool[] Shown() => settings.qualityLevel.Select(t => t.isOn).ToArray();
        menu.OpenSettings();
        Frame();
        Equal(new[] { false, true, false }, Shown());
        settings.SetQualityPrefs(2);
        settings.UpdateQualityPrefMenu();
        Equal(new[] { false, false, true }, Shown());
        Contains("SetQualityLevel 2", Log);
        settings.CloseSettings();
        False(menu.settings.activeSelf);
    }

    [Fact]
    public void SimpleRotateTurnsAQuarterASecondAtNinety()
    {
        Menu();
        Run(1);
        // 50 frames at 90° a second turn the logo 90°, and a forward of (sin 90°, 0, cos 90°) has
        // x 1, checked to 3 decimals.
        Equal(1, GameObject.Find("Logo").transform.forward.x, 3);
    }

    [Fact]
    public void WhiteWormSquirmsAtOnceThenEvery5Point3Seconds()
    {
        Menu();
        Frame();
        Matches("^White worm: SetTrigger squirm_[1-6]$", Single(Log));
        // After the first frame the clock reads 0.02; Run(5.2) takes it to 5.22 and Run(0.2) to
        // 5.42, so the second squirm falls between those.
        Run(5.2f);
        Single(Log);
        Run(0.2f);
        Equal(2, Log.Count);
    }

    [Fact]
    public void MenuMaggotWalksAlongItsFacingIntoDie()
    {
        // Die is 8 units ahead.
        Menu();
        AliveThenGone("Menu maggot", 1, 1);
    }

    [Fact]
    public void StartHoldsTimeUntilABackdropIsChosen()
    {
        StartSettings start = Game();
        Run(1);
        Equal(0, Time.deltaTime);
        start.StartWith(1);
        Equal(new[] { false, true, false }, start.startBackdrop.Append(start.gameObject).Select(o => o.activeSelf));
    }

    [Fact]
    public void SplatMarksFadeAndVanishPastTheirCap()
    {
        GameObject prefab = SplatMarkPrefab(0.5f);
        prefab.GetComponent<SplatMark>().maxSplatMarks = 2;
        GameObject[] marks = new[] { prefab, prefab, prefab }.Select(Object.Instantiate).ToArray();
        Frame();
        Equal(2, SplatMark.splatMarkTotal);
        DoesNotContain(marks[2], Scene);
        Run(1);
        Equal(0.5, marks[0].GetComponent<Renderer>().material.color.a, 1);
        Run(1);
        Empty(Scene);
        Equal(0, SplatMark.splatMarkTotal);
    }

    [Fact]
    public void MineKillsThePestsOnItsLayerInTheBlastThenGoes()
    {
        Mine mine = StartGame<Mine>("Mine");
        True(mine.teslaEffect.activeSelf && !mine.model.activeSelf);
        Single(Log, "Mine: Play");
        // Only the two layer-8 pests near the mine die; the layer-0 pest is nearer than the one in
        // the blast but outside the mask.
        Equal(new[] { false, false, true, true }, new[] { "at the mine", "in the blast", "on another layer", "out of reach" }.Select(p => Alive("Pest " + p)));
        // The third mark is the coil's first pest's.
        Equal(new[] { 0.5f, 0, 21 }, Scene.Where(o => o.name == "Splat mark(Clone)").Select(o => o.transform.position.x));
        AliveThenGone("Mine", 0.46f, 0.06f);
    }

    [Fact]
    public void TeslaCoilZapsOnePestAtATimeThenBurnsOut()
    {
        TeslaCoil coil = StartGame<TeslaCoil>("Tesla coil");
        Contains("Tesla coil: Play", Log);
        Equal(21, coil.lightningEnd.transform.position.x);
        False(Alive("Pest at the coil"));
        Run(0.4f);
        True(coil.bolt.activeSelf && Alive("Pest next at the coil"));
        Run(0.2f);
        Equal((false, 20f), (coil.bolt.activeSelf, coil.lightningEnd.transform.position.x));
        Run(1);
        False(Alive("Pest next at the coil"));
        True(coil.smoke.activeSelf && !coil.particles.activeSelf);
        // With two zaps spent, the coil goes between 4.8 and 5 seconds later, and the third pest
        // is still alive.
        AliveThenGone("Tesla coil", 4.8f, 0.2f);
        True(Alive("Pest third at the coil"));
    }
}
