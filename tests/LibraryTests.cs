/*
 * Runs the game's scene-free helpers against fixed inputs: colour mixing, matrix products, the
 * recipe win check, item bags, the timer, array lookup, screen-to-rect mapping and particle
 * events. Each test builds its own engine objects and checks the results. Game statics such as the
 * correct recipe are set inside the test that reads them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using BelreTix.Utility;

// The engine's objects and the game's statics are shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The jobs that need no scene.
/// </summary>
public class LibraryTests {

    /// <summary>
    /// Builds an ordered potion with one new Ingredient per type, in argument order, each on a
    /// fresh object that also carries a CanvasGroup.
    /// </summary>
    static LinkedList<Ingredient> Potion(params IngredientType[] types) {
        return new LinkedList<Ingredient>(types.Select(type => {
            Ingredient ingredient = new GameObject("item", typeof(CanvasGroup)).AddComponent<Ingredient>();
            ingredient.type = type;
            return ingredient;
        }));
    }

    [Fact]
    public void PotionColourIsMixedFromReflectanceCurves() {
        // Yellow and cyan are expected to mix to a strong green with red and blue both under 0.5.
        Color mixed = Utility.ColorMixer(new HashSet<Color> { Color.yellow, Color.cyan });
        Assert.True(mixed.g > 0.9f && mixed.r < 0.5f && mixed.b < 0.5f);
        Color white = Utility.ColorMixer(new HashSet<Color> { Color.white });
        // A lone white must come back with channels summing to 3, to four decimals.
        Assert.Equal(3f, white.r + white.g + white.b, 4);
    }

    [Fact]
    public void InspectorMixerMixesItsInputs() {
        BelreTix.ColorMixer mixer = new GameObject("mixer").AddComponent<BelreTix.ColorMixer>();
        mixer.inputs = new[] { Color.yellow, Color.cyan };
        mixer.Mix();
        // The inputs go through a HashSet, so the inspector mixer is expected to match the static
        // mixer on the set of distinct inputs.
        Assert.Equal(Utility.ColorMixer(new HashSet<Color>(mixer.inputs)), mixer.result);
    }

    [Fact]
    public void MatrixSizesAreChecked() {
        // A 1×2 times a 2×1 gives 1·3 + 2·4 = 11.
        Assert.Equal(11d, BelreTix.Math.MMult(new double[,] { { 1, 2 } }, new double[,] { { 3 }, { 4 } })[0, 0]);
        // A 1×2 times a 1×2 has inner sizes 2 and 1, so it must throw.
        Assert.Throws<ArgumentException>(() => BelreTix.Math.MMult(new double[1, 2], new double[1, 2]));
        Assert.Throws<ArgumentException>(() => BelreTix.Math.VMult(new double[3, 1], new double[2, 1]));
    }

    [Fact]
    public void WinNeedsTheRecipeInOrder() {
        GameStats.CorrectIngredients = new LinkedList<IngredientType>(
            new[] { IngredientType.EyeOfNewt, IngredientType.ToeOfFrog });
        Assert.True(GameStats.CheckWin(Potion(IngredientType.EyeOfNewt, IngredientType.ToeOfFrog)));
        // The same ingredients reversed fail, so order matters; the next line shows a matching
        // prefix alone fails too.
        Assert.False(GameStats.CheckWin(Potion(IngredientType.ToeOfFrog, IngredientType.EyeOfNewt)));
        Assert.False(GameStats.CheckWin(Potion(IngredientType.EyeOfNewt)));
    }

    [Fact]
    public void BagsDrawEachItemOnceARoundOrInOrder() {
        ShuffleBag<int> shuffled = new ShuffleBag<int>();
        OrganizedBag<int> organized = new OrganizedBag<int>();
        foreach (int i in new[] { 0, 1, 2 }) {
            shuffled.Add(i, 1);
            organized.Add(i, 1);
        }
        for (int round = 0; round < 3; round++) {
            // Draws within a round are sorted, so only the set drawn is checked, not the shuffle
            // order.
            Assert.Equal(new[] { 0, 1, 2 }, new[] { shuffled.Next(), shuffled.Next(), shuffled.Next() }.OrderBy(i => i));
        }
        // The fourth draw wraps back to the first item.
        Assert.Equal(new[] { 0, 1, 2, 0 }, new[] { organized.Next(), organized.Next(), organized.Next(), organized.Next() });
    }

    [Fact]
    public void TimerCountsOnlyWhileStarted() {
        Timer timer = new Timer();
        // Time passed before Start is not counted.
        timer.Update(1f);
        timer.Start();
        timer.Update(2f);
        Assert.Equal(2f, timer.Stop());
        timer.Update(4f);
        Assert.Equal(2f, timer.Elapsed);
        // After Reset the timer stays stopped, so the next update adds nothing.
        timer.Reset();
        timer.Update(1f);
        Assert.Equal(0f, timer.Elapsed);
    }

    [Fact]
    public void ArrayIndexFindsTheItemOrMinusOne() {
        Assert.Equal(1, Utility.GetArrayIndex(new[] { "a", "b" }, "b"));
        Assert.Equal(-1, Utility.GetArrayIndex(new[] { "a", "b" }, "c"));
        GameObject[] objects = { new GameObject("kept"), new GameObject("gone") };
        Assert.Equal(-1, Utility.GetArrayIndexGO(objects, null));
        UnityEngine.Object.Destroy(objects[1]);
        // Once destroyed, the second object is expected to match a null search.
        Assert.Equal(1, Utility.GetArrayIndexGO(objects, null));
    }

    [Fact]
    public void ScreenCornersMapIntoTheRect() {
        RectTransform rect = (RectTransform)new GameObject("rect", typeof(RectTransform)).transform;
        rect.anchoredPosition = new Vector2(100, 50);
        // An anchor at (100, 50) puts the screen origin at (-100, -50) locally.
        Rect local = Utility.GetScreenInLocal(rect, null);
        Assert.Equal(new Vector2(-100, -50), local.position);
        Assert.Equal(new Vector2(Screen.width, Screen.height), local.size);
    }

    [Fact]
    public void ParticlesPlayThenStopEmitting() {
        GameObject bubbles = new GameObject("bubbles", typeof(ParticleSystem));
        ParticleSystem.EmissionModule emission = bubbles.GetComponent<ParticleSystem>().emission;
        // Emission starts off so the test shows PlayParticles turns it on.
        emission.enabled = false;
        AnimationEvents events = bubbles.AddComponent<AnimationEvents>();
        events.PlayParticles();
        Assert.True(bubbles.GetComponent<ParticleSystem>().isPlaying && emission.enabled);
        events.StopParticles();
        // Stopping turns emission off while the system keeps playing.
        Assert.True(bubbles.GetComponent<ParticleSystem>().isPlaying && !emission.enabled);
    }
}
