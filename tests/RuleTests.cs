/*
 * Checks game rules through Play. Each test relaunches the scene with a chosen seed, level,
 * sublevel or scene edit, drives it with typed commands, and asserts on components, PlayerPrefs or
 * the shown text. Launch resets the shared static state, so these tests rely on running one at a
 * time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>The rules and branches that the jobs rest on.</summary>
public class RuleTests
{
    [Fact]
    public void JuiceFlavours()
    {
        // 0.648 matches 3t² − 2t³ at t = 0.6, that is 1.08 − 0.432.
        Assert.Equal(0.648f, Tools.Juice(0.6f, Tools.Flavor.SMOOTH), 4);
        Assert.Equal(Tools.Juice(0.3f, Tools.Flavor.CUBE), Tools.Juice(0.3f, Tools.Flavor.CUBE_DOWN));
        Assert.Equal(0f, Tools.Juice(1f, Tools.Flavor.DAMP), 4);
        Assert.Equal(1f, Tools.Juice(1f, Tools.Flavor.SIN), 4);
        Assert.Equal(0.3f, Tools.Juice(0.3f, Tools.Flavor.LINEAR));
    }

    [Fact]
    public void EndBarFillsTheThirdSublevelAndWrapsToTheNextLevel()
    {
        // No level is saved, so finishing sublevel 3 is expected to wrap progress to level 2,
        // sublevel 1.
        var course = Launch(sublevel: 3);
        var bar = course.endProgressBar;
        course.victoryPage.Present();
        bar.Show();
        // Seventy frames give the bar time to fill before its state is read.
        Do("frames 70");
        Assert.Equal(1f, bar.slider.value, 3);
        Assert.True(bar.triangles[2].gameObject.activeSelf);
        Assert.Equal(bar.orangeColor, bar.circles[1].color);
        Assert.Equal(2, PlayerPrefs.GetInt("current_level", 0));
        Assert.Equal(1, PlayerPrefs.GetInt("current_sublevel", 0));
    }

    [Fact]
    public void TitleShowsTheRunningLevelNumber()
    {
        Launch(level: 3, sublevel: 2);
        Do("tap start_button");
        // 8 is (3 − 1) × 3 + 2, counting three sublevels per level.
        Assert.Contains("level_title: 关卡 8", Show());
    }

    [Fact]
    public void LevelsPastTheTemplatesTakeARandomOneInTheirLevelsColours()
    {
        var templates = new HashSet<string>();
        // Eight seeds vary the random pick, so both templates should turn up while the colours
        // stay those of level 2.
        for (int seed = 1; seed <= 8; seed++)
        {
            var course = Launch(seed: seed, level: 2);
            templates.Add(course.level.name);
            Assert.Equal(course.floorColors[1], course.floorMats[0].color);
            Assert.Equal(course.dangerColors[1], course.dangerMat.color);
        }
        Assert.Equal(new[] { "level_1", "level_2" }, templates.OrderBy(n => n));
    }

    [Fact]
    public void FewerThanFourNamesStillGiveFourRivals()
    {
        // With only two names, the four rivals after player 0 must reuse them.
        var course = Launch(build: c => c.names = new[] { "甲", "乙" });
        Assert.All(course.players.Skip(1).Take(4), p => Assert.Contains(p.textLook.GetComponent<TextMeshPro>().text, new[] { "甲", "乙" }));
    }

    [Fact]
    public void ALaterPageOrListenerForTheSameEventReplacesTheEarlier()
    {
        // The extra page listens for the same tap as the settings page, so only one of the two
        // should appear.
        Launch(build: course =>
        {
            var extra = new GameObject("extra_page");
            var page = extra.AddComponent<Page>();
            page.page = extra;
            page.stackObject = GameObject.Find("page_stack");
            page.canvasObject = GameObject.Find("canvas");
            page.presentEvents = new[] { "settings_button_tapped" };
        });
        Do("tap settings_button");
        Assert.NotNull(Find("extra_page"));
        Assert.Null(Find("settings_page"));
        var first = Find("title_scene").GetComponent<ManModel>();
        // The clone listens for the same gender tap; the asserts fix which copy handles it.
        var second = UnityEngine.Object.Instantiate(first.gameObject).GetComponent<ManModel>();
        Do("frames 1", "tap gender_button");
        Assert.Equal(1, first.value);
        Assert.Equal(0, second.value);
    }

    [Fact]
    public void PoppingWithNothingPresentedThrows()
    {
        Launch();
        Do("tap start_button");
        // After the race starts no page is presented, so popping finds an empty stack.
        Assert.Empty(Page.pageStack);
        Assert.Throws<InvalidOperationException>(() => Page.PopGlobal());
    }
}
