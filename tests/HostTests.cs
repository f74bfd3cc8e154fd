/*
 * Drives Host through typed commands, as a player would, and checks the text Show returns and the
 * objects it built. Meet pins the next patient by putting only that index into the static
 * GameStats.PatientOrder before a new Host is made, then presses play. AtCauldron then clicks
 * through the speech until the cauldron scene loads.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using BelreTix.Utility;

/// <summary>
/// The jobs of the scenes, through the start as it builds and drives them.
/// </summary>
public class HostTests {

    /// <summary>
    /// From the title to the patient of that index in PatientChooser's Patients.
    /// </summary>
    static Host Meet(int patient) {
        // A bag holding only the one index, so that is the only patient it can give.
        GameStats.PatientOrder = new ShuffleBag<int>();
        GameStats.PatientOrder.Add(patient, 1);
        Host host = new Host();
        host.Command("play");
        return host;
    }

    static Host AtCauldron(int patient) {
        return ClickToCauldron(Meet(patient));
    }

    static Host ClickToCauldron(Host host) {
        // At most nine clicks; a longer dialogue would leave the host in scene 1.
        for (int i = 0; i < 9 && host.scene == 1; i++) {
            host.Command("click");
        }
        return host;
    }

    static string Text(string shown) {
        // Substring(8) strips the eight-character prefix of two spaces and 'text: '; First throws
        // if the scene shows no text.
        return shown.Split('\n').First(line => line.StartsWith("  text: ")).Substring(8);
    }

    [Fact]
    public void TitlePageClosesPlayMeetsAPatientQuitEnds() {
        Host host = new Host();
        Assert.Equal("scene 0\n  buttons: play quit\n", host.Command("close"));
        Assert.Matches("^scene 1\n  text: .+\n", host.Command("play"));
        host = new Host();
        Assert.Equal("", host.Command("quit"));
        Assert.True(host.quit);
    }

    [Fact]
    public void PatientTellsComplaintThenReplyInPagesThenCauldron() {
        Host host = Meet(2);
        List<string> pages = new List<string> { Text(host.Show()) };
        while (pages.Count < 9 && host.scene == 1) {
            pages.Add(Text(host.Command("click")));
        }
        Assert.Equal(2, host.scene);
        Assert.StartsWith("That dungeon", pages[0]);
        Assert.EndsWith("a brave knight?", pages[1]);
        Assert.StartsWith("I have no problems", pages[2]);
        Assert.EndsWith("those brave knights.", pages[3]);
        // Each spoken page fits in 80 characters and ends on a character that is not a letter or
        // digit.
        Assert.All(pages.Take(4), page => Assert.True(page.Length <= 80 && !char.IsLetterOrDigit(page.Last())));
        // Four pages of speech plus the cauldron scene's first text, added by the fourth click,
        // which loads that scene.
        Assert.Equal(5, pages.Count);

        // A complaint of three pages: each page goes on where the last one ended.
        host = Meet(2);
        BindingFlags hidden = BindingFlags.NonPublic | BindingFlags.Instance;
        // texts holds two bubble texts per patient in PatientTypes order, so index 4 is Percy's
        // first.
        Text bubble = ((List<Text>)typeof(Host).GetField("texts", hidden).GetValue(host))[4];
        Percy percy = bubble.transform.parent.gameObject.GetComponent<Percy>();
        // 17 characters repeated 12 times make 204, more than two pages of 80 can hold, so the
        // speech must run over three.
        string complaint = string.Concat(Enumerable.Repeat("A dragon bit me. ", 12));
        typeof(Percy).GetField("FingerComplaints", hidden).SetValue(percy, new[] { complaint });
        typeof(Percy).GetField("textPosition", hidden).SetValue(percy, 0);
        percy.TriggerSpeech();
        string told = Text(host.Show()) + Text(host.Command("click")) + Text(host.Command("click"));
        Assert.Equal(complaint, told);
    }

    [Fact]
    public void DropColoursThePotionUnmutesItsLayerAndGoesBackOnTheShelf() {
        Host host = AtCauldron(0);
        host.Command("drop EyeOfNewt");
        Assert.Contains("audible: ToeOfFrog EyeOfNewt\n", host.Command("drop ToeOfFrog"));
        // The expected colour comes from the same mixer over a set of the two colours, so drop
        // order does not matter to it.
        Color mixed = Utility.ColorMixer(new HashSet<Color> { Color.cyan, Color.green });
        Assert.Equal(mixed, host.cauldron.cauldronLiquid.color);
        Assert.Equal(mixed, host.cauldron.bubbles.startColor);
        Assert.All(host.ingredients, i => Assert.Equal("shelf", i.transform.parent.gameObject.name));
        Assert.All(host.ingredients, i => Assert.Equal((int)i.type, i.transform.GetSiblingIndex()));
    }

    [Fact]
    public void SecondAndThirdBellsUnmuteTheirLayersAFourthChangesNothing() {
        Host host = AtCauldron(2);
        Assert.Contains("audible: BellOfCow\n", host.Command("drop BellOfCow"));
        Assert.Contains("audible: BellOfCow BellOfCow2\n", host.Command("drop BellOfCow"));
        string third = host.Command("drop BellOfCow");
        Assert.Contains("audible: BellOfCow BellOfCow2 BellOfCow3\n", third);
        // Only two extra bell layers exist, so a fourth bell leaves the whole shown scene
        // unchanged.
        Assert.Equal(third, host.Command("drop BellOfCow"));
    }

    [Fact]
    public void ResetEmptiesThePotion() {
        Host host = AtCauldron(0);
        string fresh = host.Show();
        Assert.Contains("bubbles: playing, emitting, (1.00, 1.00, 1.00)\n", fresh);
        host.Command("drop ToeOfFrog");
        // Reset brings back exactly the fresh scene's shown state, and a correct recipe still
        // cures afterwards.
        Assert.Equal(fresh, host.Command("reset"));
        host.Command("drop EyeOfNewt");
        host.Command("drop ToeOfFrog");
        Assert.Contains("He's cured!", host.Command("drop Flask"));
    }

    [Fact]
    public void FlaskBottlesThePotionForTheGameOver() {
        Host host = AtCauldron(1);
        host.Command("drop BandOfLance");
        host.Command("drop TongueOfDog");
        host.Command("drop BellOfCow");
        Assert.Equal("scene 3\n  text: He's cured!\n  buttons: next menu\n", host.Command("drop Flask"));
        host = AtCauldron(1);
        host.Command("drop TongueOfDog");
        host.Command("drop BandOfLance");
        host.Command("drop BellOfCow");
        // The same ingredients with the first two swapped fail, and the next button is no longer
        // shown.
        Assert.Equal("scene 3\n  text: The potion didn't work.\n  buttons: menu\n", host.Command("drop Flask"));
    }

    [Fact]
    public void NextBringsEachPatientOnceARoundWithGameStatsKept() {
        // With no order preset, each patient must still come exactly once in three rounds.
        GameStats.PatientOrder = null;
        Host host = new Host();
        GameStats stats = GameStats.Instance;
        Assert.True(stats != null);
        host.Command("play");
        List<string> seen = new List<string>();
        for (int round = 0; round < 3; round++) {
            string info = Text(ClickToCauldron(host).Show());
            seen.Add(info.Split(' ')[0]);
            // Reads the recipe after ': ' in the info text, e.g. 'EyeOfNewt, ToeOfFrog', and drops
            // each in that order.
            foreach (string name in info.Substring(info.IndexOf(": ") + 2).Split(", ")) {
                host.Command("drop " + name);
            }
            host.Command("drop Flask");
            if (round < 2) {
                host.Command("next");
            }
        }
        Assert.Equal(new[] { "Chris", "Jeffey", "Percy" }, seen.OrderBy(name => name));
        Assert.StartsWith("scene 0\n", host.Command("menu"));
        Assert.Same(stats, GameStats.Instance);
    }
}
