/*
 * Calls each landmark singleton's sprite choosers directly after InitBuild, and checks the sprite
 * names they return for a given part width. Draw calls a chooser many times and strips the
 * landmark prefix, Index pulls out the bracketed number, and NoRepeat checks each neighbouring
 * pair of draws, so rules about order show up as patterns across many draws. The choosers keep
 * state between calls: spawns alternate, some landmarks cycle through fixed slots, and later
 * checks in a test depend on the calls made before them on the same instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each landmark's sprite rules: width bands, the flags that bar a repeat, spawn and combo choices.
/// </summary>
public class LandmarkTests
{
    /// <summary>
    /// The full width of a moving part, 5, the same as in the drop tests.
    /// </summary>
    private static readonly Vector2 wide = new Vector2(5.0f, 1.0f);

    private static Vector2 Width(float x)
    {
        return new Vector2(x, 1.0f);
    }

    /// <summary>
    /// The sprite names drawn, as "field[index]" without the landmark.
    /// </summary>
    private static List<string> Draw(Func<Sprite> draw, int count = 300)
    {
        // The name is split at its dot and the part after it kept. Example: Trnava.upParts[3]
        // becomes upParts[3]. Each call goes back to the chooser, so its state advances with every
        // draw.
        return Enumerable.Range(0, count).Select(i => draw().name.Split('.')[1]).ToList();
    }

    private static int Index(string name)
    {
        // Splitting upParts[3] on both brackets gives upParts, 3 and an empty tail, so element 1
        // is the index. A name without brackets has no element 1.
        return int.Parse(name.Split('[', ']')[1]);
    }

    /// <summary>
    /// Asserts that no two drawn in a row both fall in one of the groups.
    /// </summary>
    private static void NoRepeat(List<string> drawn, params int[][] groups)
    {
        // Example: with group {2, 3}, the pair 2 then 3 fails while 2 then 4 passes. A one-element
        // group such as {10} forbids the same index twice in a row.
        for (int i = 1; i < drawn.Count; i++)
            foreach (int[] group in groups)
                Assert.False(group.Contains(Index(drawn[i - 1])) && group.Contains(Index(drawn[i])), drawn[i - 1] + " then " + drawn[i]);
    }

    /// <summary>
    /// Spawns at full width alternate: a base part, then rubble. A width of 2 spawns an up part.
    /// Width narrows the choice: at 3 no even index from 2 to 10 comes up, and at 1.2 nothing above
    /// 2. A combo at full width takes the combo sprite asked for, but at 3.8 it falls back to a
    /// base part.
    /// </summary>
    [Fact]
    public void Trnava()
    {
        using Play play = new Play();
        global::Trnava t = global::Trnava.Instance;
        t.InitBuild();
        Assert.Equal("Trnava.baseParts[0]", t.GetSpriteSpawn(wide).name);
        Assert.Equal("Trnava.rubble[0]", t.GetSpriteSpawn(wide).name);
        Assert.Equal("Trnava.upParts[0]", t.GetSpriteSpawn(Width(2.0f)).name);
        NoRepeat(Draw(() => t.GetSprite(wide)), new[] { 2, 3 }, new[] { 4, 5 }, new[] { 6, 7 }, new[] { 8, 9 }, new[] { 10 });
        Assert.DoesNotContain(Draw(() => t.GetSprite(Width(3.0f))), n => new[] { 2, 4, 6, 8, 10 }.Contains(Index(n)));
        Assert.All(Draw(() => t.GetSprite(Width(1.2f))), n => Assert.True(Index(n) <= 2, n));
        NoRepeat(Draw(() => t.GetSprite(Width(2.0f))), new[] { 3, 4 }, new[] { 5 }, new[] { 6 });
        Assert.Equal("Trnava.comboParts[2]", t.GetSpriteCombo(wide, 2).name);
        Assert.StartsWith("Trnava.baseParts", t.GetSpriteCombo(Width(3.8f), 2).name);
        // A part 2.5 wide gets the second rubble sprite.
        Assert.Equal("Trnava.rubble[1]", t.GetRubble(Width(2.5f)).name);
    }

    /// <summary>
    /// After the full-width base-then-rubble pair of spawns, a spawn at width 2 gives the second
    /// rubble. At full width, no two draws in a row come from 3 to 6.
    /// </summary>
    [Fact]
    public void BanskaBystrica()
    {
        using Play play = new Play();
        Banska_Bystrica b = Banska_Bystrica.Instance;
        b.InitBuild();
        Assert.Equal("Banska_Bystrica.baseParts[0]", b.GetSpriteSpawn(wide).name);
        Assert.Equal("Banska_Bystrica.rubble[0]", b.GetSpriteSpawn(wide).name);
        Assert.Equal("Banska_Bystrica.rubble[1]", b.GetSpriteSpawn(Width(2.0f)).name);
        NoRepeat(Draw(() => b.GetSprite(wide)), new[] { 3, 4, 5, 6 });
        // Drawing until upParts[5] comes up puts the chooser in the state the narrow checks need.
        // After that, parts 1.5 wide come only from 0, 1 and 4, except the first draw, which
        // Skip(1) leaves out.
        while (b.GetSprite(Width(2.4f)).name != "Banska_Bystrica.upParts[5]")
        {
        }
        List<string> narrow = Draw(() => b.GetSprite(Width(1.5f)));
        Assert.All(narrow.Skip(1), n => Assert.Contains(Index(n), new[] { 0, 1, 4 }));
        // The combo threshold lies between 3.1 and 3.3: above it the draw is comboParts[1], and
        // below it a base part.
        Assert.Equal("Banska_Bystrica.comboParts[1]", b.GetSpriteCombo(Width(3.3f), 1).name);
        Assert.StartsWith("Banska_Bystrica.baseParts", b.GetSpriteCombo(Width(3.1f), 1).name);
    }

    /// <summary>
    /// Widths 4, 3, 2 and 1 each fall in one band. In band i, every draw and the spawn (index 0)
    /// come from that band, and the rubble is rubble[i].
    /// </summary>
    [Fact]
    public void Bratislava()
    {
        using Play play = new Play();
        global::Bratislava b = global::Bratislava.Instance;
        b.InitBuild();
        string[] bands = { "baseParts", "secondBaseParts", "upParts", "towerParts" };
        float[] widths = { 4.0f, 3.0f, 2.0f, 1.0f };
        for (int i = 0; i < bands.Length; i++)
        {
            Assert.All(Draw(() => b.GetSprite(Width(widths[i])), 20), n => Assert.StartsWith(bands[i] + "[", n));
            Assert.Equal("Bratislava." + bands[i] + "[0]", b.GetSpriteSpawn(Width(widths[i])).name);
            Assert.Equal("Bratislava.rubble[" + i + "]", b.GetRubble(Width(widths[i])).name);
        }
        // At full width, two indices above 2 never come in a row.
        List<string> drawn = Draw(() => b.GetSprite(wide));
        for (int i = 1; i < drawn.Count; i++)
            Assert.False(Index(drawn[i - 1]) > 2 && Index(drawn[i]) > 2);
        // Combo 3 needs only width 2, yet at width 3 the draw falls back to the second base band.
        Assert.Equal("Bratislava.comboParts[3]", b.GetSpriteCombo(Width(2.0f), 3).name);
        Assert.StartsWith("Bratislava.secondBaseParts", b.GetSpriteCombo(Width(3.0f), 3).name);
    }

    /// <summary>
    /// The chooser moves through phases. The first 50 full-width draws stay at 6 or below, and
    /// width 3 never gives 3 or 4. Spawns then give rubble[0] between 3 and 6 times in a row before
    /// something else. The full-width draws after that come from 7 up, and 9 never comes twice in a
    /// row.
    /// </summary>
    [Fact]
    public void Trencin()
    {
        using Play play = new Play();
        global::Trencin t = global::Trencin.Instance;
        t.InitBuild();
        Assert.All(Draw(() => t.GetSprite(wide), 50), n => Assert.True(Index(n) <= 6, n));
        Assert.All(Draw(() => t.GetSprite(Width(3.0f)), 50), n => Assert.DoesNotContain(Index(n), new[] { 3, 4 }));
        int spawns = 0;
        while (t.GetSpriteSpawn(wide).name == "Trencin.rubble[0]")
            spawns++;
        Assert.InRange(spawns, 3, 6);
        NoRepeat(Draw(() => t.GetSprite(wide), 20), new[] { 9 });
        Assert.All(Draw(() => t.GetSprite(wide), 20), n => Assert.True(Index(n) >= 7, n));
        // Very narrow parts, 0.9 wide, use only indices 0 and 4. At width 2, index 1 never comes
        // twice in a row.
        Assert.All(Draw(() => t.GetSprite(Width(0.9f))), n => Assert.Contains(Index(n), new[] { 0, 4 }));
        NoRepeat(Draw(() => t.GetSprite(Width(2.0f))), new[] { 1 });
    }

    /// <summary>
    /// Full-width draws run in threes: one of 2 to 4, then 0 or 1, then baseParts[0]. Thirty draws
    /// are ten whole cycles.
    /// </summary>
    [Fact]
    public void Nitra()
    {
        using Play play = new Play();
        global::Nitra n = global::Nitra.Instance;
        n.InitBuild();
        List<string> drawn = Draw(() => n.GetSprite(wide), 30);
        for (int i = 0; i < drawn.Count; i += 3)
        {
            Assert.Contains(Index(drawn[i]), new[] { 2, 3, 4 });
            Assert.Contains(Index(drawn[i + 1]), new[] { 0, 1 });
            Assert.Equal("baseParts[0]", drawn[i + 2]);
        }
        // A combo after a whole cycle takes that cycle's first slot, so the next draw is
        // baseParts[1], from the second slot.
        Assert.Equal("Nitra.comboParts[0]", n.GetSpriteCombo(wide, 0).name);
        Assert.Equal("Nitra.baseParts[1]", n.GetSprite(wide).name);
        // InitBuild restarts the cycle, so at width 3 the first of each three draws (positions 0,
        // 3, 6 and so on) has index 5 or higher.
        n.InitBuild();
        Assert.All(Draw(() => n.GetSprite(Width(3.0f)), 30).Where((name, i) => i % 3 == 0), name => Assert.True(Index(name) >= 5, name));
        // With one group for each index from 0 to 3, none of those indices is drawn twice in a row
        // at width 2.
        NoRepeat(Draw(() => n.GetSprite(Width(2.0f))), Enumerable.Range(0, 4).Select(i => new[] { i }).ToArray());
        Assert.All(Draw(() => n.GetSprite(Width(1.0f))), name => Assert.Contains(Index(name), new[] { 1, 2 }));
        Assert.Equal("Nitra.baseParts[0]", n.GetSpriteSpawn(Width(1.0f)).name);
    }

    /// <summary>
    /// Full-width draws repeat every ten: four at 5 or below, then 3, four at 6 or above, then 9.
    /// Example: draw 14 is index 3 and draw 19 is index 9.
    /// </summary>
    [Fact]
    public void Presov()
    {
        using Play play = new Play();
        global::Presov p = global::Presov.Instance;
        p.InitBuild();
        List<string> drawn = Draw(() => p.GetSprite(wide), 40);
        for (int i = 0; i < drawn.Count; i++)
        {
            int index = Index(drawn[i]);
            if (i % 10 == 4)
                Assert.Equal(3, index);
            else if (i % 10 == 9)
                Assert.Equal(9, index);
            else
                Assert.True(i % 10 < 4 ? index <= 5 : index >= 6, i + ": " + drawn[i]);
        }
        // Only the first four slots of each ten are kept, joined across periods, so 0 or 1 may not
        // repeat even from one period's last low slot to the next period's first.
        NoRepeat(drawn.Where((name, i) => i % 10 < 4).ToList(), new[] { 0 }, new[] { 1 });
        Assert.All(Draw(() => p.GetSprite(Width(0.5f))), n => Assert.Contains(Index(n), new[] { 1, 3, 4, 6, 7 }));
        Assert.Equal("Presov.baseParts[2]", p.GetSpriteSpawn(wide).name);
        Assert.Equal("Presov.upParts[7]", p.GetSpriteSpawn(Width(2.0f)).name);
    }

    /// <summary>
    /// This landmark has one rubble sprite and one flag sprite, named without an index, so those
    /// names are compared whole and never passed to Index.
    /// </summary>
    [Fact]
    public void Kosice()
    {
        using Play play = new Play();
        global::Kosice k = global::Kosice.Instance;
        k.InitBuild();
        Assert.Equal("Kosice.baseParts[0]", k.GetSpriteSpawn(wide).name);
        Assert.Equal("Kosice.rubble", k.GetSpriteSpawn(wide).name);
        Assert.True(Index(k.GetSprite(Width(1.0f)).name) <= 5);
        Assert.All(Draw(() => k.GetSprite(Width(1.5f))), n => Assert.InRange(Index(n), 8, 11));
        // At width 3 the chooser switches between two sets. It starts at 6 or below; a 1 or 2
        // moves it to 8 and above, and an 11 or 12 moves it back. Example: 4, 2, 9, 11, 3 passes,
        // while 4, 2, 5 fails.
        List<string> drawn = Draw(() => k.GetSprite(Width(3.0f)));
        bool switched = false;
        foreach (int index in drawn.Select(Index))
        {
            Assert.True(switched ? index >= 8 : index <= 6, index.ToString());
            switched = switched ? index != 11 && index != 12 : index == 1 || index == 2;
        }
        Assert.Equal("Kosice.comboParts[0]", k.GetSpriteCombo(Width(3.9f), 0).name);
        Assert.Equal("Kosice.flag", k.GetFlag().name);
    }

    /// <summary>
    /// Forty draws at width 3 never use 9 or 10, and every fourth one (positions 3, 7, 11 and so
    /// on) is 0 or 1. At width 2.5, the first draw is an up part.
    /// </summary>
    [Fact]
    public void OravskyHrad()
    {
        using Play play = new Play();
        Oravsky_Hrad o = Oravsky_Hrad.Instance;
        o.InitBuild();
        List<string> drawn = Draw(() => o.GetSprite(Width(3.0f)), 40);
        Assert.DoesNotContain(drawn, n => Index(n) == 9 || Index(n) == 10);
        Assert.All(drawn.Where((n, i) => i % 4 == 3), n => Assert.True(Index(n) <= 1, n));
        Assert.StartsWith("upParts[", Draw(() => o.GetSprite(Width(2.5f)), 1)[0]);
        // The combo needs more than 3.5, since 3.7 gives comboParts[1]. A part 3.85 wide takes
        // rubble[1].
        Assert.Equal("Oravsky_Hrad.comboParts[1]", o.GetSpriteCombo(Width(3.7f), 1).name);
        Assert.StartsWith("Oravsky_Hrad.baseParts", o.GetSpriteCombo(Width(3.5f), 1).name);
        Assert.Equal("Oravsky_Hrad.rubble[1]", o.GetRubble(Width(3.85f)).name);
        Assert.Equal("Oravsky_Hrad.baseParts[0]", o.GetSpriteSpawn(wide).name);
    }
}
