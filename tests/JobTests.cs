using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>One test for each job of the game, played from the start as a player would.</summary>
public class JobTests
{
    [Fact]
    public void LaunchPresentsHomeAndLaysOutLevelOne()
    {
        var course = Launch();
        Assert.Equal(60, Application.targetFrameRate);
        Assert.Equal("home_page", Page.pageStack.Peek().name);
        Assert.Equal(6, course.players.Distinct().Count());
        Assert.False(course.playerTemplate.activeSelf);
        var floor = course.floorColors[0];
        Assert.Equal(floor, course.floorMats[0].color);
        // Mat 1's red is 0.7 of the floor color's and mat 2's green 0.65 of it, to 4 decimals.
        Assert.Equal(floor.r * 0.7f, course.floorMats[1].color.r, 4);
        Assert.Equal(floor.g * 0.65f, course.floorMats[2].color.g, 4);
        Assert.Equal(course.dangerColors[0], course.dangerMat.color);
        var span = course.level.GetComponent<Level>().span;
        Assert.StartsWith("level_1", course.level.name);
        Assert.Equal(course.startSpan[1].transform.position.z, span[0].transform.position.z, 4);
        Assert.Equal(span[1].transform.position.z, course.endSpan[0].transform.position.z, 4);
        // Runners are shuffled across lanes, so lane order differs from player order.
        Assert.NotEqual(new[] { 0, 1, 2, 3, 4 }, course.playerIndicesByLane);
        for (int lane = 0; lane < 5; lane++)
            Assert.Equal((lane - 2) * course.playerSeparation, course.GetPlayerAtLane(lane).transform.position.x, 4);
        var names = course.players.Skip(1).Take(4).Select(p => p.textLook.GetComponent<TextMeshPro>().text).ToArray();
        Assert.Equal(4, names.Distinct().Count());
        Assert.All(names, n => Assert.Contains(n, course.names));
        Assert.All(course.players, p => Assert.Single(p.personas, g => g.activeSelf));
        // Runner 5 is not raced: it stands at the end as the wall's monitor player.
        Assert.Equal(course.endObject.transform.position.z, course.players[5].transform.position.z, 4);
        Assert.Same(course.players[5], course.wall.monitorPlayer);
    }

    [Fact]
    public void TapsEmitEventsThatPresentAndPopPagesAndReachListeners()
    {
        Launch();
        Do("tap settings_button");
        // The music starts before the first event is logged.
        Assert.Contains("AudioSource.Play bgm\nemit: settings_button_tapped\n", Log.ToString());
        Assert.Equal("settings_page", Page.pageStack.Peek().name);
        Assert.Same(Find("page_stack").transform, Find("settings_page").transform.parent);
        Do("tap settings_close_button");
        Assert.Null(Find("settings_page"));
        Assert.Equal("home_page", Page.pageStack.Peek().name);
        Do("tap gender_button");
        Assert.NotNull(Find("model_girl"));
        Assert.Null(Find("model_boy"));
    }

    [Fact]
    public void HomeProgressFillsFromSavedProgressAndAdvances()
    {
        Launch(level: 2, sublevel: 3);
        // Sublevel 3 fills (3 - 1) / 3 = 0.67; the tap moves to level 3, sublevel 1, which fills
        // 0.00.
        Assert.Contains("home_progress: 0.67\nlevel_text: 2\nnext_level_text: 3\n", Show());
        Do("tap progress_button");
        Assert.Contains("home_progress: 0.00\nlevel_text: 3\nnext_level_text: 4\n", Show());
        Assert.Equal(3, PlayerPrefs.GetInt("current_level", 0));
        Assert.Equal(1, PlayerPrefs.GetInt("current_sublevel", 0));
    }

    [Fact]
    public void SettingsKeepVibrationNameAndGender()
    {
        var course = Launch();
        Do("tap settings_button", "tap vibration_button");
        Assert.Equal(0, PlayerPrefs.GetInt("vib_on", 1));
        Assert.Contains("vibration_off: 震动: 关", Show());
        course.Haptic();
        Assert.DoesNotContain("performHapticFeedback", Log.ToString());
        Do("tap vibration_button");
        course.Haptic();
        Assert.Contains("performHapticFeedback", Log.ToString());
        Do("tap settings_close_button", "type name_field 小王", "tap gender_button");
        Assert.Equal(0, PlayerPrefs.GetInt("player_gender", 1));
        Assert.Contains("gender_label: 小红", Show());
        StartRace();
        Assert.True(course.players[0].personas[0].activeSelf);
        Launch(keepPrefs: true);
        Assert.Contains("name_field: 小王", Show());
    }

    [Fact]
    public void StartShowsTheTitleZoomsTheCameraAndStartsTheRace()
    {
        var course = Launch();
        Do("tap start_button");
        Assert.NotNull(Find("guide_image"));
        Assert.Contains("level_title: 关卡 1", Show());
        Assert.Equal(course.players[0].transform.position + course.camStartOffset, course.cam.transform.position);
        // 130 frames cover the level title, the GO text and the start of the race.
        Do("frames 130");
        Assert.Contains("emit: race_start", Log.ToString());
        Assert.Equal("game_page", Page.pageStack.Peek().name);
        Assert.NotNull(Find("tutorial_hint"));
        Assert.Null(Find("go_text"));
        Assert.All(course.players.Take(5), p => Assert.NotEqual(PlayerState.Pre, p.state));
        // Within 0.2 of the follow offset along z.
        Assert.InRange(course.cam.transform.position.z - course.players[0].transform.position.z - course.camFollowOffset.z, -0.2f, 0.2f);
        RunUntil(course, course.IsVisionOn, 600);
        Assert.True(course.IsVisionOn());
    }

    [Fact]
    public void FingerHaltsPlayerZeroAndReleaseRuns()
    {
        var course = Launch();
        var player = course.players[0];
        var bar = course.raceProgressBar.slider;
        StartRace();
        RunUntil(course, () => player.transform.position.z > 4f && !course.IsVisionOn());
        Assert.Equal(PlayerState.Going, player.state);
        Do("hold 120");
        Assert.True(player.haltActive);
        Assert.Equal(PlayerState.Stopped, player.state);
        Assert.NotNull(Find("tutorial_hint"));
        // Past a quarter of the way with the wall not looking; the next frame has no touch, so
        // runner 0 goes again.
        RunUntil(course, () => bar.value > 0.25f && !course.IsVisionOn());
        Do("frames 1");
        Assert.Equal(PlayerState.Going, player.state);
        float start = course.startObject.transform.position.z;
        // Progress is the runner's share of the way from the start object to the finish line, to 2
        // decimals.
        Assert.Equal((player.transform.position.z - start) / (course.finishLine.transform.position.z - start), bar.value, 2);
        Assert.InRange(course.cam.transform.position.z - player.transform.position.z - course.camFollowOffset.z, -2f, 0f);
        Do("hold 1");
        Assert.Null(Find("tutorial_hint"));
    }

    [Fact]
    public void TheWallSendsBackARunnerGoingWhileItLooks()
    {
        var course = Launch();
        var player = course.players[0];
        StartRace();
        for (int i = 0; i < 600 && !course.IsVisionOn(); i++) Do("frames 1");
        Assert.NotNull(Find("monitor"));
        // The monitor has turned to face the runners.
        Assert.Equal(180f, course.players[5].transform.eulerAngles.y);
        Do("frames 40");
        Assert.True(player.gettingSent);
        Assert.True(player.eyeIcon.gameObject.activeSelf);
        Assert.Contains("performHapticFeedback", Log.ToString());
        Do("frames 80");
        // The runner ends at its checkpoint z, to 1 decimal.
        Assert.Equal(player.checkpointPos.z, player.transform.position.z, 1);
        RunUntil(course, () => !player.gettingSent);
        // Seen once, not again each frame it looks: the eye icon ends at its own scale.
        Assert.Equal(Vector3.one, player.eyeIcon.transform.localScale);
        RunUntil(course, () => player.gettingSent, 900);
        Assert.False(player.gettingSent);
    }

    [Fact]
    public void RivalsHaltWhileTheWallLooksAndTeleportUpBehindPlayerZero()
    {
        var course = Launch();
        var rivals = course.players.Skip(1).Take(4).ToArray();
        StartRace();
        Do("frames 60");
        Assert.Contains(rivals, r => r.state == PlayerState.Going);
        // With accuracy 1, every rival halts while the wall looks.
        foreach (var rival in rivals) rival.accuracy = 1f;
        RunUntil(course, course.IsVisionOn);
        Do("hold 1");
        Assert.All(rivals, r => Assert.True(r.haltActive));
        rivals[0].teleportChance = 1f;
        course.players[0].transform.position += Vector3.forward * 60f;
        course.players[0].checkpointPos.z = course.players[0].transform.position.z - 10f;
        Do("hold 1");
        // Runner 0 is 60 ahead, so the rival lands closestTeleportDistance (5) behind it, keeps
        // its lane x and takes runner 0's checkpoint.
        Assert.Equal(course.players[0].transform.position.z - rivals[0].closestTeleportDistance, rivals[0].transform.position.z, 3);
        Assert.Equal(rivals[0].checkpointPos.x, rivals[0].transform.position.x);
        Assert.Equal(course.players[0].checkpointPos.z, rivals[0].checkpointPos.z);
        // A go period that runs out halts a rival; a halt period that runs out lets it go.
        rivals[1].accuracy = 0f;
        rivals[1].haltActive = false;
        rivals[1].goDuration = 0f;
        Do("frames 1");
        Assert.True(rivals[1].haltActive);
        rivals[1].haltDuration = 0f;
        Do("frames 1");
        Assert.False(rivals[1].haltActive);
    }

    [Fact]
    public void PassingTheCheckpointRecordsRespawnsAndRaisesTheFlagsOnce()
    {
        var course = Launch();
        var checkpoint = UnityEngine.Object.FindObjectsOfType<Checkpoint>().Single();
        float z = checkpoint.transform.position.z;
        // Rivals that teleport take player 0's checkpoint; these must record their own.
        foreach (var rival in course.players.Skip(1)) rival.teleportChance = 0f;
        StartRace();
        RunUntil(course, () => checkpoint.passed);
        // The checkpoint is recorded up to 1.5 before the trigger's z.
        Assert.InRange(course.players[0].checkpointPos.z, z - 1.5f, z);
        Assert.All(checkpoint.flagAnims, a => Assert.Equal("flag_raise", a.clip));
        RunUntil(course, () => course.players.Skip(1).Take(4).Any(r => r.transform.position.z > z + 1f));
        Assert.InRange(course.players.Skip(1).Take(4).First(r => r.transform.position.z > z + 1f).checkpointPos.z, z - 1.5f, z);
        checkpoint.flagAnims[0].clip = null;
        // A second pass does not replay the flags.
        checkpoint.Pass();
        Assert.Null(checkpoint.flagAnims[0].clip);
    }

    [Fact]
    public void ObstaclesMoveAndADangerKnocksARunnerBackToItsCheckpoint()
    {
        Course course = null;
        // Level 1's and level 2's templates hold all seven obstacle scripts between them.
        foreach (int sublevel in new[] { 1, 2 })
        {
            course = Launch(sublevel: sublevel);
            var dangers = UnityEngine.Object.FindObjectsOfType<Collider>().Where(c => c.name == "danger").Select(c => c.transform).ToArray();
            var before = dangers.Select(t => (t.localPosition, t.localEulerAngles, t.localScale)).ToArray();
            Do("frames 1");
            Assert.All(dangers.Zip(before), d => Assert.NotEqual(d.Second, (d.First.localPosition, d.First.localEulerAngles, d.First.localScale)));
        }
        var player = course.players[0];
        StartRace();
        // Box half-sizes sum to 1 along z, so a danger 0.8 ahead overlaps the runner.
        Find("danger").transform.position = player.transform.position + Vector3.forward * 0.8f;
        Do("frames 1");
        Assert.True(player.gettingRagged);
        Assert.Equal(RigidbodyConstraints.None, player.body.constraints);
        Assert.Contains("runner 0: z=2.0 Going persona_4 ragdoll", Show());
        Do("frames 62");
        Assert.False(player.gettingRagged);
        Assert.Equal(player.trackedY, player.transform.position.y);
        Assert.Equal(player.checkpointPos.z, player.transform.position.z, 1);
    }

    [Fact]
    public void CrossingTheLineShowsThePlaceAndTheVictoryPageAndSavesProgress()
    {
        var course = Launch();
        var player = course.players[0];
        StartRace();
        RunUntil(course, () => player.state == PlayerState.Finished);
        int place = course.finishOrder.IndexOf(player) + 1;
        Assert.InRange(place, 1, 5);
        // Show writes the text's newline as \n.
        Assert.Contains("win_text: 胜利!\\n#" + place + "\n", Show());
        Assert.Equal("#" + place, course.finishNumberText.text);
        Assert.InRange(player.animator.GetInteger("Dance"), 1, 5);
        Assert.True(course.confettis[1].activeSelf);
        // The right confetti goes 1.5 to the right of the runner.
        Assert.Equal(player.transform.position.x + 1.5f, course.confettis[1].transform.position.x, 3);
        Assert.Contains("ad: level_win", Log.ToString());
        Do("frames 300");
        // The camera has turned round to face the runner, to 0 decimals.
        Assert.Equal(180f, course.cam.transform.eulerAngles.y, 0);
        Assert.Equal("victory_page", Page.pageStack.Peek().name);
        // The faded win text is back at full size for the next win.
        Assert.Equal(Vector3.one, course.winText.transform.localScale);
        // The first win saves sublevel 2, so the end bar fills (2 - 1) / 3.
        Assert.Equal(1f / 3f, course.endProgressBar.slider.value, 3);
        Assert.True(course.endProgressBar.triangles[0].gameObject.activeSelf);
        Assert.NotNull(Find("next_button"));
        Assert.Equal(2, PlayerPrefs.GetInt("current_sublevel", 0));
        // After the finish the wall does not look again.
        for (int i = 0; i < 600; i++)
        {
            Do("frames 1");
            Assert.False(course.IsVisionOn());
        }
        // A finished runner that crosses the line again does not finish twice.
        player.body.isKinematic = false;
        player.GetComponent<CapsuleCollider>().enabled = true;
        player.transform.position = course.finishLine.transform.position + new Vector3(0f, 0f, -2f);
        player.body.velocity = Vector3.forward * 5f;
        Do("frames 40");
        Assert.Single(course.finishOrder, p => p == player);
    }

    [Fact]
    public void NextLevelBuildsTheNextTemplateAndRestartsTheRace()
    {
        var course = Launch();
        StartRace();
        RunUntil(course, () => course.players[0].state == PlayerState.Finished);
        Do("frames 300", "tap next_button");
        Assert.False(course.confettis[0].activeSelf);
        Assert.StartsWith("level_2", course.level.name);
        Assert.Null(Find("victory_page"));
        Assert.Contains("level_title: 关卡 2", Show());
        Do("frames 130");
        Assert.NotNull(Find("go_text"));
        Assert.Null(Find("tutorial_hint"));
        Assert.True(course.raceActive);
        // The faded go text is back at full size for the next level.
        Do("frames 120");
        Assert.Equal(Vector3.one, course.preGameGoText.transform.localScale);
    }

    [Fact]
    public void SoundManagerPlaysAndStopsByNameAndStaysSingle()
    {
        Launch();
        var manager = SoundManager_IXBEDOR._soundManager;
        Assert.Contains("AudioSource.Play bgm", Log.ToString());
        Assert.Equal(manager.sounds_IXBEDOR.Length, UnityEngine.Object.FindObjectsOfType<AudioSource>().Length);
        manager.stop("BGM");
        Assert.EndsWith("AudioSource.Stop bgm\n", Log.ToString());
        // Instantiating a copy leaves the first manager as the single one.
        Assert.True(UnityEngine.Object.Instantiate(manager.gameObject) == null);
        Assert.Same(manager, SoundManager_IXBEDOR._soundManager);
    }

    [Fact]
    public void GuideShowsUntilTheFirstTapAndNeverAgain()
    {
        Launch();
        Do("tap start_button", "frames 10");
        Assert.NotNull(Find("guide_image"));
        Do("click");
        Assert.Null(Find("guide_image"));
        Launch(keepPrefs: true);
        Do("tap start_button");
        Assert.Null(Find("guide_image"));
    }

    [Fact]
    public void BackOpensTheExitDialogWhoseButtonsResumeOrQuit()
    {
        Launch();
        foreach (var button in new[] { "exit_no_button", "exit_close_button", "exit_yes_button" })
        {
            Do("back");
            Assert.True(ADManager.isExistExitPanel);
            // The dialog pauses the game by stopping time.
            Assert.Equal(0f, Time.timeScale);
            Assert.NotNull(Find("exit_text"));
            Do("tap " + button);
            Assert.False(ADManager.isExistExitPanel);
            Assert.Equal(1f, Time.timeScale);
            Assert.Null(Find("exit_text"));
            Assert.Equal(button == "exit_yes_button", Log.ToString().Contains("Application.Quit"));
        }
        Launch();
        // On Windows yes does not quit.
        Do("platform WindowsPlayer", "back", "tap exit_yes_button");
        Assert.DoesNotContain("Application.Quit", Log.ToString());
    }

    [Fact]
    public void FullScreenButtonHidesOnPhonesTogglesOnDesktopsAndTheTitleIsSet()
    {
        Launch();
        Do("tap settings_button");
        // Android, the default platform, has no full screen button.
        Assert.Null(Find("full_screen_button"));
        Assert.Contains("Text Package Title: 红绿灯赛跑", Show());
        Do("tap asset_button");
        Assert.Contains("OpenURL: www.unity3d.com", Log.ToString());
        Launch();
        Do("platform LinuxPlayer", "tap settings_button", "tap full_screen_button");
        Assert.True(Screen.fullScreen);
        Do("tap full_screen_button");
        Assert.False(Screen.fullScreen);
    }

    [Fact]
    public void NameLabelsFaceAwayFromTheCamera()
    {
        var course = Launch();
        foreach (var rival in course.players.Skip(1).Take(4))
        {
            var label = rival.textLook.transform;
            var d = label.position - course.cam.transform.position;
            // The label's yaw and pitch are those of the line from the camera to it.
            Assert.Equal(Math.Atan2(d.x, d.z) * 180 / Math.PI, label.eulerAngles.y, 3);
            Assert.Equal(-Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * 180 / Math.PI, label.eulerAngles.x, 3);
        }
    }
}
