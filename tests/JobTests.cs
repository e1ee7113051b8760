// One test a job of the game, driven as the host drives it: scenes built by host/, typed commands,
// frames on simulated time. Then the rules the jobs rest on.
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using State = GameManager.GameState;

// The engine stand-in keeps static state
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    /// <summary>
    /// Runs the lines in order, one Program.Do call each; a line that throws stops the lines after
    /// it.
    /// </summary>
    static void Do(params string[] lines) => Array.ForEach(lines, Program.Do);

    // Into the Game scene, past the intro, waiting for a ritual
    static void Play() => Do("load Game", "wait 2.5");

    /// <summary>
    /// Read anew on every access, so a test that kills or adds adepts sees the new set; keep a
    /// local copy when one fixed order is needed across several clicks.
    /// </summary>
    static Adept[] Adepts => MinigameManager.instance.GetSortedAdepts();
    static GameManager Game => GameManager.instance;
    static string Scene => Application.loadedLevelName;
    static GameObject Find(string name) => GameObject.Find(name);
    /// <summary>
    /// Counts combo slots by the name prefix of their Image objects; 0 means no slot objects are
    /// found.
    /// </summary>
    static int ComboSlots => UnityEngine.Object.FindObjectsOfType<Image>().Count(i => i.name.StartsWith("ComboSlot"));
    /// <summary>
    /// Uses the dictionary indexer, so an unknown sound name throws KeyNotFoundException instead of
    /// giving null.
    /// </summary>
    static AudioSource Sound(string name) => SfxController.instance.innerDict[name];
    /// <summary>
    /// FormattableString.Invariant keeps the decimal point a dot whatever the machine's culture, so
    /// the command parser gets "move 1.5 -2" and not "move 1,5 -2".
    /// </summary>
    static void Move(Component c) => Do(FormattableString.Invariant($"move {c.transform.position.x} {c.transform.position.y}"));
    static void Click(Component c) => Do(FormattableString.Invariant($"click {c.transform.position.x} {c.transform.position.y}"));

    /// <summary>
    /// Swaps Console.Out for a StringWriter while the action runs and puts the old writer back in
    /// finally, even if the action throws, so lines from the Debug stub, which writes to the
    /// console, come back as one string.
    /// </summary>
    static string Output(Action action)
    {
        var console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try { action(); } finally { Console.SetOut(console); }
        return output.ToString();
    }

    // Clicks the first adepts around the ellipse to the dances of the sequence
    static void MatchSequence()
    {
        var sequence = MinigameManager.instance.currentCorrectSequence;
        var adepts = Adepts;
        // Adept j is matched to sequence[j]: the inner loop stops once its dance equals the target
        // or after two clicks, so it cannot spin forever when a click leaves the dance unchanged.
        for (int j = 0; j < sequence.Length; j++)
            for (int k = 0; k < 2 && adepts[j].currentDanceIndex != sequence[j]; k++) Click(adepts[j]);
        // Already in place: a round of all three dances checks it
        for (int k = 0; k < 3 && Game.currentState == State.InRitual; k++) Click(adepts[0]);
    }

    [Fact]
    public void MenuPlaysShowsCreditsAndExits()
    {
        bool quit = false;
        Application.quitting += () => quit = true;
        Do("load MainMenu", "press Play");
        Assert.Equal("Game", Scene);
        Do("load MainMenu", "press Credits");
        Assert.Equal("Credits", Scene);
        Do("key Space");
        Assert.Equal("MainMenu", Scene);
        // A click at world point (1, 1) on the Credits scene is expected to return to the menu, as
        // the Space key did.
        Do("press Credits", "click 1 1");
        Assert.Equal("MainMenu", Scene);
        Do("press Exit");
        Assert.True(quit);
    }

    [Fact]
    public void GameStartsSixAdeptsThatWalkOntoTheTurningEllipse()
    {
        // Only a frame or so passes, so the adepts are checked while still close to their spawn
        // point at (-7, -5).
        Do("load Game", "wait 0.02");
        Assert.Equal(6, Adepts.Length);
        Assert.All(Adepts, a => Assert.True((a.transform.position - new Vector3(-7, -5, 0)).magnitude < 1));
        Assert.All(Adepts, a => Assert.Equal(Adept.AdeptMoveState.TO_ELLIPSE, a.moveState));
        // In sorted order, the six adepts target checkpoints 0 to 5, one each.
        Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, Adepts.Select(a => a.targetCheckpoint.id));
        Do("wait 1");
        Assert.All(Adepts, a => Assert.Contains(a.maskSr.sprite, AdeptFactory.instance.maskSprites));
        Assert.Equal(-7, Find("RitualsLance").transform.position.y, 2);
        Assert.Equal(State.Intro, Game.currentState);
        // The position is copied before the wait, so the NotEqual below shows that the ellipse has
        // moved the checkpoint.
        var checkpoint = Ellipse.instance.adeptPoints[0].transform.position;
        Do("wait 2");
        Assert.Equal(State.WaitingForRitual, Game.currentState);
        Assert.Equal(-4, Find("RitualsLance").transform.position.y, 2);
        Assert.NotEqual(checkpoint, Ellipse.instance.adeptPoints[0].transform.position);
        Assert.NotEqual(1.2f, Ellipse.instance.skewY);
        Assert.All(Adepts, a => Assert.Equal(Adept.AdeptMoveState.IN_ELLIPSE, a.moveState));
        Assert.All(Adepts, a => Assert.True((a.transform.position - a.targetCheckpoint.transform.position).magnitude < 1.5f));
    }

    [Fact]
    public void WowBarDrainsFasterShowsInSlidersAndEndsTheGame()
    {
        Play();
        float start = Game.wowBarValue;
        Do("wait 1");
        float first = start - Game.wowBarValue;
        Do("wait 1");
        // With d1 drained in the first second and d2 in the next, start - d1 - value equals d2, so
        // this reads d2 > d1 > 0: the drain speeds up.
        Assert.True(start - first - Game.wowBarValue > first && first > 0);
        Assert.Equal(Game.wowBarValue, Find("WowBar").GetComponent<Slider>().value);
        Do("send WowBarDelta SetDeltaValue -0.2");
        // The delta slider is expected to show the bar's value plus the sent delta, here value -
        // 0.2, to four decimals.
        Assert.Equal(Game.wowBarValue - 0.2f, Find("WowBarDelta").GetComponent<Slider>().value, 4);
        // Set just above zero so the next few frames empty the bar and GameOver loads within 0.05
        // s.
        Game.wowBarValue = 0.001f;
        Do("wait 0.05");
        Assert.Equal("GameOver", Scene);
    }

    [Fact]
    public void ScoreGrowsAndGameOverShowsItRoundedDownToTens()
    {
        Do("load Game");
        ScoreManager.instance.basePointIncreaseSpeed = 7;
        ScoreManager.instance.pointTimeBeforeExplosion = float.MaxValue;
        Do("wait 0.05");
        Assert.Equal(20, ScoreManager.instance.Points());
        Do("send GoToScore Trigger", "wait 0.02");
        Assert.Equal("GameOver", Scene);
        // The score text and its shadow are expected to show the same value as the points counted
        // in the Game scene.
        Assert.Equal("20", Find("Score").GetComponent<Text>().text);
        Assert.Equal("20", Find("ScoreShadow").GetComponent<Text>().text);
        Do("key A");
        Assert.Equal("MainMenu", Scene);
        // Loaded directly, GameOver still answers the GoToGame trigger.
        Do("load GameOver", "send GoToGame Trigger");
        Assert.Equal("Game", Scene);
    }

    [Fact]
    public void DanceRitualWonByClickingAdepts()
    {
        Play();
        var rain = RitualManager.instance.rainRitual;
        // Probability 1 makes the ritual's roll succeed, so the rain effect and goodWow are
        // checked; LostRollGivesBadWowAndNoEffect covers probability 0.
        rain.probability = 1;
        Do("press Rain");
        Assert.Equal(State.InRitual, Game.currentState);
        Assert.True(MusicController.instance.musicASs[1].isPlaying);
        Assert.All(Adepts, a => Assert.StartsWith("Dance ", a.animator.state));
        Assert.All(Adepts, a => Assert.NotEqual(Color.white, a.maskSr.color));
        Assert.Equal(2, ComboSlots);
        Assert.Equal("10", Find("Countdown").GetComponent<Text>().text);
        Do("wait 3");
        Assert.Equal("8", Find("Countdown").GetComponent<Text>().text);

        MatchSequence();
        Assert.Equal(State.FinishingRitual, Game.currentState);
        // Set after the match, so the goodWow step below is measured from a known 0.5.
        Game.wowBarValue = 0.5f;
        Do("wait 1.1");
        Assert.Equal(0.5f + rain.goodWow, Game.wowBarValue, 4);
        Do("wait 0.5");
        Assert.NotNull(Find("RainEffect"));
        Do("wait 2");
        Assert.Null(Find("RainEffect"));
        Assert.Equal(State.FinishingRitual, Game.currentState);
        Assert.All(Adepts, a => Assert.Equal("Awe", a.animator.state));
        Assert.True(Sound("effect_ooooh").isPlaying);
        Assert.Equal(0, Ellipse.instance.speed);
        Do("wait 2.5");
        Assert.Equal(0.005f, Ellipse.instance.speed);
        Assert.Null(Find("Countdown"));
        Assert.Equal(-7, Find("LanceDanceComboGroup").transform.position.y, 2);
        Assert.Equal(-4, Find("RitualsLance").transform.position.y, 2);
        // By now the bar is expected to have drained below its value just after the reward.
        Assert.True(Game.wowBarValue < 0.5f + rain.goodWow);

        // Matched before the countdown starts: it never starts, so no timeout follows
        Game.wowTimeBeforeExplosion = float.MaxValue;
        Do("press Rain");
        MatchSequence();
        // 12.5 s passes the roughly 12 s timeout checked in DanceRitualTimesOutWithBadWow, so
        // staying in WaitingForRitual shows that no timeout fired.
        Do("wait 12.5");
        Assert.Equal(State.WaitingForRitual, Game.currentState);
    }

    [Fact]
    public void WonRitualsPlayTheirEffects()
    {
        Play();
        var rituals = RitualManager.instance;
        rituals.fertRitual.probability = rituals.divineRitual.probability = rituals.fireRitual.probability = 1;
        var pivot = Find("StartPivot").transform.position;
        Do("key W", "key I", "wait 1.5");
        // The count is expected to go from 6 to 4 while the pair is at the pivot, then to 7.
        Assert.Equal(2, Adepts.Count(a => a.followPos == pivot));
        Do("wait 0.8");
        Assert.Equal(4, Adepts.Length);
        Do("wait 1.5");
        Assert.Equal(7, Adepts.Length);

        Do("wait 2", "key E", "key I", "wait 1.5");
        Assert.NotNull(Find("DivineEffect"));
        // While the divine effect lasts, the ambient light is expected at 0 and the fire light
        // cyan; the intensity of 0.7 returns once the effect is gone.
        Assert.Equal(0, Find("AmbientLight").GetComponent<Light>().intensity);
        Assert.Equal(Color.cyan, Find("FireLight").GetComponent<Light>().color);
        Do("wait 2");
        Assert.Null(Find("DivineEffect"));
        Assert.Equal(0.7f, Find("AmbientLight").GetComponent<Light>().intensity);

        Do("wait 2", "key R", "key I", "wait 1.5");
        Assert.NotNull(Find("ThunderEffect"));
        Assert.True(Sound("effect_thunder").isPlaying);

        // One adept left: fertility has no pair to send off, and the game goes on
        Game.wowTimeBeforeExplosion = float.MaxValue;
        Do("wait 4");
        foreach (var a in Adepts.Skip(1)) AdeptFactory.instance.KillAdept(a);
        // Task.Run with a 10 s Wait turns a hang in the one-adept fertility ritual into a failed
        // assert instead of a stuck test run.
        Assert.True(Task.Run(() => Do("key W", "key I", "wait 3.5")).Wait(10000));
        Assert.Single(Adepts);
        Assert.Equal(State.WaitingForRitual, Game.currentState);
    }

    [Fact]
    public void DanceRitualTimesOutWithBadWow()
    {
        Play();
        var rain = RitualManager.instance.rainRitual;
        Do("key T");
        // Pausing the bar keeps its drain out of the 0.5 + badWow check below.
        Game.PauseWowBar();
        Game.wowBarValue = 0.5f;
        // 11.9 s is just before, and 12.1 s just after, the timeout that these two waits pin near
        // 12 s.
        Do("wait 11.9");
        Assert.Equal(State.InRitual, Game.currentState);
        Do("wait 0.2");
        Assert.Equal(0.5f + rain.badWow, Game.wowBarValue, 4);
        Assert.All(Adepts, a => Assert.Equal("Fire", a.animator.state));
        Assert.True(Sound("effect_hmm").isPlaying);
        // A ritual key before play resumes starts nothing
        Do("key R", "wait 2");
        Assert.Equal(State.WaitingForRitual, Game.currentState);
        Assert.Null(Find("Countdown"));
        Assert.Equal(0.005f, Ellipse.instance.speed);
    }

    [Fact]
    public void SacrificedAdeptJumpsIntoTheFireAndTheLastEndsTheGame()
    {
        Play();
        // Two adepts are left, so one sacrifice leaves a survivor and the second ends the game.
        foreach (var a in Adepts.Skip(2)) AdeptFactory.instance.KillAdept(a);
        RitualManager.instance.sacrificeRitual.probability = 1;
        Do("key Q");
        Assert.Equal(State.InRitual_Sacrifice, Game.currentState);
        Assert.Equal(0, Ellipse.instance.speed);
        Assert.All(Adepts, a => Assert.Equal("Scared", a.animator.state));
        Assert.NotNull(Find("LanceDanceComboGroup"));
        Assert.Equal(0, ComboSlots);
        var victim = Adepts[0];
        var survivor = Adepts[1];
        Click(victim);
        Do("wait 1.6");
        // After 1.6 s the victim is expected within 0.5 of the origin.
        Assert.True(victim.transform.position.magnitude < 0.5f);
        Assert.NotNull(Find("FireFlare"));
        Assert.Equal(2, Find("FireLight").GetComponent<Light>().intensity);
        Do("wait 0.5");
        // Relies on the bool conversion of the engine Object: the victim is expected to be
        // destroyed by now.
        Assert.False(victim);
        // The survivor is expected on checkpoint 0, and the ellipse is expected to keep a single
        // point.
        Assert.Equal(0, survivor.targetCheckpoint.id);
        Assert.Single(Ellipse.instance.adeptPoints);
        Do("wait 2.5", "key Q");
        Click(survivor);
        Do("wait 2.5");
        Assert.Equal("GameOver", Scene);
    }

    [Fact]
    public void RitualAvailabilityFollowsTheAdeptCount()
    {
        Play();
        var allowed = AvailableActionsManager.instance.allowedRituals;
        // With six adepts, every ritual but DIVINE is expected to be allowed.
        Assert.Equal(new[] { true, true, true, true, false }, new[] { "SACRIFICE", "FERTILITY", "RAIN", "FIRE", "DIVINE" }.Select(k => allowed[k]));
        RitualManager.instance.rainRitual.probability = 0;
        Do("key T", "key I", "wait 3.5");
        Assert.False(Find("Divine").GetComponent<Button>().interactable);
        // A press on a button that is off is expected to log "Divine is off" and start nothing.
        Assert.Contains("Divine is off", Output(() => Do("press Divine")));
        Assert.Equal(State.WaitingForRitual, Game.currentState);

        // Kills adepts past count, creates new ones until count are alive, then lets a frame pass
        // for availability to update; from 2 alive to 9 it kills none and creates 7.
        void Alive(int count)
        {
            foreach (var a in Adepts.Skip(count)) AdeptFactory.instance.KillAdept(a);
            while (AdeptFactory.instance.GetAliveAdepts() < count) AdeptFactory.instance.CreateAdept();
            Do("wait 0.02");
        }
        // The pinned thresholds: sacrifice is on at 3 and off at 2, fertility is off at 3 and 10
        // but on at 9, and divine is on at 9.
        Alive(3);
        Assert.True(allowed["SACRIFICE"]);
        Assert.False(allowed["FERTILITY"]);
        Alive(2);
        Assert.False(allowed["SACRIFICE"]);
        Assert.True(allowed["RAIN"]);
        Alive(9);
        Assert.True(allowed["FERTILITY"]);
        Assert.True(allowed["DIVINE"]);
        Alive(10);
        Assert.False(allowed["FERTILITY"]);
    }

    [Fact]
    public void AudioPlaysMutesAndSoundsNamedEffects()
    {
        Play();
        var music = MusicController.instance.musicASs;
        Assert.True(music[0].isPlaying);
        Assert.False(music[1].isPlaying);
        Do("key R");
        Assert.True(music[1].isPlaying);
        Assert.False(music[0].isPlaying);
        // Exactly one dance_ sound is expected to play during the dance ritual.
        Assert.Single(SfxController.instance.innerDict, p => p.Key.StartsWith("dance_") && p.Value.isPlaying);
        // An unknown name is expected to warn through Debug.LogWarning, read here through Output.
        Assert.Contains("Warning: No sound of name nothing exists", Output(() => SfxController.instance.PlaySound("nothing")));

        Do("press AudioButton");
        Assert.True(Sound("effect_click").isPlaying);
        Assert.True(OptionButtons.instance.muted);
        Assert.All(music.Concat(SfxController.instance.innerDict.Values), s => Assert.True(s.mute));
        // While muted, the image shows audio_off and the pressed sprite shows audio_on.
        Assert.Equal("audio_off", Find("AudioButton").GetComponent<Image>().sprite.name);
        Assert.Equal("audio_on", Find("AudioButton").GetComponent<Button>().spriteState.pressedSprite.name);
        Do("press AudioButton");
        Assert.All(music.Concat(SfxController.instance.innerDict.Values), s => Assert.False(s.mute));
        Assert.Equal("audio_on", Find("AudioButton").GetComponent<Image>().sprite.name);
        Do("send Sfx PlaySoundOver");
        Assert.True(Sound("effect_over").isPlaying);
    }

    [Fact]
    public void CursorIsHandInTheDanceBladeInTheSacrificeNormalOtherwise()
    {
        Play();
        Assert.Equal("normal", Cursor.texture.name);
        Do("key E");
        Move(Adepts[0]);
        Assert.Equal("hand", Cursor.texture.name);
        // World point (6, -6) is expected to lie away from every adept.
        Do("move 6 -6");
        Assert.Equal("normal", Cursor.texture.name);
        Do("key I", "wait 5.5", "key Q");
        Move(Adepts[0]);
        Assert.Equal("blade", Cursor.texture.name);
    }

    [Fact]
    public void AdeptButtonsAddAndRemoveUntilTheGameEnds()
    {
        Play();
        Do("press AddAdept");
        Assert.Equal(7, AdeptFactory.instance.GetAliveAdepts());
        Assert.Equal(7, Adepts.Length);
        // Five removals from 7 leave 2 adepts, which are expected on checkpoints 0 and 1; two more
        // removals end the game.
        for (int i = 0; i < 5; i++) Do("press RemoveAdept");
        Assert.Equal(new[] { 0, 1 }, Ellipse.instance.adeptPoints.Select(c => c.id).OrderBy(id => id));
        Assert.Equal(2, Adepts.Length);
        Do("press RemoveAdept", "press RemoveAdept");
        Assert.Equal("GameOver", Scene);
    }

    [Fact]
    public void EllipseSetsItsSpeedsAndFindsTheNearestCheckpoint()
    {
        Play();
        Do("send Ellipse setMinSpeed");
        // The three setters are expected to give 0.002, 0.01 and 0.005, the last being the speed
        // the other tests see after a ritual.
        Assert.Equal(0.002f, Ellipse.instance.speed);
        Do("send Ellipse setMaxSpeed");
        Assert.Equal(0.01f, Ellipse.instance.speed);
        Do("send Ellipse setMidSpeed");
        Assert.Equal(0.005f, Ellipse.instance.speed);
        var checkpoint = Ellipse.instance.adeptPoints[3];
        // A point 0.36 away from checkpoint 3 (offset 0.3, 0.2) is expected to map back to that
        // checkpoint.
        Assert.Same(checkpoint, Ellipse.instance.GetFreeEllipseCkpt(checkpoint.transform.position + new Vector3(0.3f, 0.2f, 0)));
    }

    [Fact]
    public void GeneralBehavioursMove()
    {
        Do("load Behaviours", "wait 3");
        Assert.Equal(45, Find("Cube").transform.eulerAngles.y, 1);
        Assert.Equal(21, Find("Rotator").transform.eulerAngles.y, 2);
        Assert.Equal(3.6f, Find("FadingLight").GetComponent<Light>().intensity, 2);
        // PingPong(2t, 14) runs over 0..14, so the object is expected to sweep between -7 and 7 at
        // 2 units a second.
        Assert.Equal(Mathf.PingPong(Time.time * 2, 14) - 7, Find("Moving").transform.position.x, 3);
        Assert.True(Find("Follower").transform.position.y > 2.5f);
        var target = Find("PathTarget").transform;
        Assert.NotEqual(Vector3.zero, target.position);
        Assert.NotEqual(Vector3.zero, target.eulerAngles);
        Do("wait 2");
        Assert.Equal(6, Find("Cube").transform.position.x, 1);
        Assert.True(Find("Cube").GetComponent<Renderer>().material.color.b < 0.1f);
        Do("wait 4");
        Assert.Equal(0, Find("Cube").transform.position.x, 1);
        Do("drag 0 -3 2 -1");
        // A drag from world point (0, -3) to (2, -1) leaves the object exactly at the end point.
        Assert.Equal(new Vector3(2, -1, 0), Find("Draggable").transform.position);

        // Loads the Game scene for the shaman and fire checks.
        Play();
        Do("click 6 4");
        Assert.Equal("Dance 1", Find("Shaman").GetComponent<Animator>().state);
        Do("send Shaman StopDancing");
        Assert.Equal("Idle", Find("Shaman").GetComponent<Animator>().state);
        Do("send Fire PlayAnim Burn");
        Assert.Equal("Burn", Find("Fire").GetComponent<Animator>().state);
    }

    [Fact]
    public void WowBarIsClampedAndGameOverRaisedOnce()
    {
        Play();
        int gameOvers = 0;
        Game.OnGameOverWow += () => gameOvers++;
        // ModifyWow(5) clamps the bar at 1; then -5 and -1, both reaching 0, are expected to raise
        // OnGameOverWow only once.
        Game.ModifyWow(5);
        Assert.Equal(1, Game.wowBarValue);
        Game.ModifyWow(-5);
        Game.ModifyWow(-1);
        Assert.Equal(0, Game.wowBarValue);
        Assert.Equal(1, gameOvers);
    }

    [Fact]
    public void SequenceIsFoundAcrossTheEndOfTheCircleOnly()
    {
        Play();
        Do("key T");
        var adepts = Adepts;
        // Sequence {1, 2}: the last adept dances 1 and adept 1 dances 2, but adept 0 dances 0, so
        // no neighbour pair matches; setting adept 0 to 2 makes the last adept and adept 0 match
        // across the wrap.
        MinigameManager.instance.currentCorrectSequence = new[] { 1, 2 };
        foreach (var a in adepts) a.currentDanceIndex = 0;
        adepts[^1].currentDanceIndex = 1;
        adepts[1].currentDanceIndex = 2;
        MinigameManager.instance.CheckCorrectAdepts();
        Assert.Equal(State.InRitual, Game.currentState);
        adepts[0].currentDanceIndex = 2;
        MinigameManager.instance.CheckCorrectAdepts();
        Assert.Equal(State.FinishingRitual, Game.currentState);
    }

    [Fact]
    public void LostRollGivesBadWowAndNoEffect()
    {
        Play();
        var rain = RitualManager.instance.rainRitual;
        rain.probability = 0;
        Do("key T", "key I");
        Game.wowBarValue = 0.5f;
        Do("wait 1.1");
        Assert.Equal(0.5f + rain.badWow, Game.wowBarValue, 4);
        Assert.Equal(State.FinishingRitual, Game.currentState);
        Assert.All(Adepts, a => Assert.Equal("Fire", a.animator.state));
        Assert.Null(Find("RainEffect"));
    }

    [Fact]
    public void ComboLongerThanItsSlotsIsRefused()
    {
        Play();
        // A combo of 9 is more than the slots hold, so an error is expected to be logged and no
        // group spawned.
        Assert.Contains("Error: You Exceed", Output(() => MinigameManager.instance.SpawnSequence(9)));
        Assert.Null(Find("LanceDanceComboGroup"));
    }
}
