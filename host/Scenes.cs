// Builds in code what each scene would hold in Unity and wires its scripts' fields. Clips,
// sprites and textures are placeholders that carry a name and no content.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        SceneManager.builders["MainMenu"] = Menu;
        SceneManager.builders["Credits"] = () => { MainCamera(); Add<BackToMenu>("Credits"); };
        SceneManager.builders["Game"] = Game;
        SceneManager.builders["GameOver"] = GameOver;
        SceneManager.builders["Behaviours"] = Behaviours;
    }

    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0)
    {
        var g = new GameObject(name);
        if (parent) g.transform.SetParent(parent.transform);
        g.transform.position = new Vector3(x, y, 0);
        return g;
    }

    static T Add<T>(string name, GameObject parent = null, float x = 0, float y = 0) where T : Component =>
        Obj(name, parent, x, y).AddComponent<T>();

    static Button UiButton(string name, GameObject parent, params UnityAction[] calls)
    {
        var button = Add<Button>(name, parent);
        foreach (var call in calls) button.onClick.AddListener(call);
        return button;
    }

    static Sprite Sprite(string name) => new Sprite { name = name };

    static Texture2D Texture(string name) => new Texture2D { name = name };

    static AudioSource Source(string name, GameObject parent, float length, bool loop)
    {
        var source = Add<AudioSource>(name, parent);
        source.clip = new AudioClip { name = name, length = length };
        source.loop = loop;
        return source;
    }

    static void MainCamera()
    {
        var camera = Add<Camera>("Main Camera");
        camera.gameObject.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10);
    }

    static void Menu()
    {
        MainCamera();
        var menu = Add<MainMenu>("MainMenu");
        menu.gameScene = "Game";
        menu.creditsScene = "Credits";
        UiButton("Play", menu.gameObject, menu.StartGame);
        UiButton("Credits", menu.gameObject, menu.ShowCredits);
        UiButton("Exit", menu.gameObject, menu.ExitGame);
    }

    static void Game()
    {
        MainCamera();
        var managers = Obj("GameManager");
        managers.AddComponent<GameManager>();
        managers.AddComponent<ScoreManager>();
        managers.AddComponent<AvailableActionsManager>();
        managers.AddComponent<FlowManager>();
        managers.AddComponent<DebugGameControl>();
        var cursor = managers.AddComponent<CursorManager>();
        cursor.normalCursor = Texture("normal");
        cursor.handCursor = Texture("hand");
        cursor.bladeCursor = Texture("blade");

        var adeptPrefab = GameObject.Prefab("Adept");
        adeptPrefab.tag = "Adept";
        var adept = adeptPrefab.AddComponent<Adept>();
        adept.animator = adeptPrefab.AddComponent<Animator>();
        adeptPrefab.AddComponent<CircleCollider2D>();
        adept.maskSr = Add<SpriteRenderer>("Mask", adeptPrefab);
        var factory = Add<AdeptFactory>("AdeptFactory");
        factory.adeptPrefab = adeptPrefab;
        factory.maskSprites = new[] { Sprite("mask_0"), Sprite("mask_1"), Sprite("mask_2") };
        factory.adeptSpawner = Add<AdeptSpawner>("AdeptSpawner", null, -7, -5);
        factory.adeptSpawner.spawnPoint = Obj("SpawnLeft", factory.adeptSpawner.gameObject, -7, -5).transform;
        Obj("SpawnRight", factory.adeptSpawner.gameObject, 7, -5);

        var ellipse = Add<Ellipse>("Ellipse");
        ellipse.skewX = 1.5f;
        ellipse.skewY = 1.2f;
        ellipse.speed = 0.005f;
        ellipse.adeptPoints = new List<CheckPoint>();
        ellipse.chkpntPrefab = GameObject.Prefab("CheckPoint");
        ellipse.chkpntPrefab.AddComponent<CheckPoint>();
        var fire = Add<Fire>("Fire");
        fire.animator = fire.gameObject.AddComponent<Animator>();
        ellipse.fire = fire.gameObject;

        var ambientLight = Add<Light>("AmbientLight");
        ambientLight.intensity = 0.7f;
        var fireLight = Add<Light>("FireLight", fire.gameObject);
        fireLight.intensity = 0.7f;
        fireLight.color = new Color(1, 0.5f, 0);
        var ritualManager = Add<RitualManager>("RitualManager");
        T MakeRitual<T>(string name, int difficulty, float probability, float goodWow, float badWow) where T : Ritual
        {
            var ritual = Add<T>(name, ritualManager.gameObject);
            ritual.difficulty = difficulty;
            ritual.probability = probability;
            ritual.goodWow = goodWow;
            ritual.badWow = badWow;
            ritual.ambientLight = ambientLight;
            ritual.fireLight = fireLight;
            return ritual;
        }
        GameObject Effect(string name)
        {
            var effect = Obj(name);
            effect.SetActive(false);
            return effect;
        }
        var sacrifice = MakeRitual<Ritual_Sacrifice>("SacrificeRitual", 1, 0.9f, 0.2f, -0.1f);
        sacrifice.fireGo = Effect("FireFlare");
        var fertility = MakeRitual<Ritual_Fertility>("FertilityRitual", 4, 0.7f, 0.3f, -0.2f);
        fertility.startPivotTr = Obj("StartPivot", null, -6, 4);
        var divine = MakeRitual<Ritual_Divine>("DivineRitual", 8, 0.5f, 0.5f, -0.3f);
        divine.divineGo = Effect("DivineEffect");
        var thunder = MakeRitual<Ritual_Thunder>("FireRitual", 6, 0.6f, 0.35f, -0.25f);
        thunder.thunderGo = Effect("ThunderEffect");
        var rain = MakeRitual<Ritual_Rain>("RainRitual", 2, 0.8f, 0.25f, -0.15f);
        rain.rainGo = Effect("RainEffect");
        ritualManager.sacrificeRitual = sacrifice;
        ritualManager.fertRitual = fertility;
        ritualManager.divineRitual = divine;
        ritualManager.fireRitual = thunder;
        ritualManager.rainRitual = rain;

        var music = Add<MusicController>("Music");
        music.musicASs = new[] { Source("Murmur", music.gameObject, 60, true), Source("Tribal", music.gameObject, 30, true) };
        var sfx = Add<SfxController>("Sfx");
        sfx.useGameObjectNames = true;
        foreach (var name in new[] { "dance_0", "dance_1", "dance_2", "effect_ooooh", "effect_hmm", "effect_wolf", "effect_rain",
            "effect_sex", "effect_shout", "effect_fire", "effect_thunder", "effect_click", "effect_over" })
            Source(name, sfx.gameObject, 2, false);

        var minigame = Obj("Minigame");
        minigame.AddComponent<MinigameManager>();
        var feedback = minigame.AddComponent<MinigameFeedback>();
        var lances = minigame.AddComponent<LanceTween>();
        var ritualsLance = Obj("RitualsLance", null, 0, -4);
        var comboLance = Obj("LanceDanceComboGroup", null, 0, -4);
        for (int i = 0; i < 8; i++) Add<Image>("ComboSlot" + i, comboLance, i - 3.5f, -4);
        feedback.lanceDanceCombo = comboLance;
        feedback.danceImages = new[] { Sprite("dance_0"), Sprite("dance_1"), Sprite("dance_2") };
        lances.lanceRituals = ritualsLance.transform;
        lances.lanceCombo = comboLance.transform;
        var activation = Add<RitualActivationManager>("RitualActivationManager");
        activation.sacrificeButton = UiButton("Sacrifice", ritualsLance, ritualManager.TriggerSacrifice, sfx.PlaySoundClick);
        activation.fertilityButton = UiButton("Fertility", ritualsLance, ritualManager.TriggerFertility, sfx.PlaySoundClick);
        activation.rainButton = UiButton("Rain", ritualsLance, ritualManager.TriggerRain, sfx.PlaySoundClick);
        activation.fireButton = UiButton("Fire", ritualsLance, ritualManager.TriggerFire, sfx.PlaySoundClick);
        activation.divineButton = UiButton("Divine", ritualsLance, ritualManager.TriggerDivine, sfx.PlaySoundClick);

        var options = Add<OptionButtons>("OptionButtons");
        var audioButton = UiButton("AudioButton", null, options.ToggleAudio, sfx.PlaySoundClick).gameObject;
        var audioImage = audioButton.AddComponent<Image>();
        options.audioButton = audioButton.AddComponent<AudioStateUpdate>();
        options.audioButton.audioOn = audioImage.sprite = Sprite("audio_on");
        options.audioButton.audioOff = Sprite("audio_off");
        Add<WowBar>("WowBar");
        Add<WowBarDelta>("WowBarDelta");
        var countdown = Add<CronoTimeUpdate>("Countdown");
        countdown.text = countdown.gameObject.AddComponent<Text>();
        var adeptButtons = Add<AdeptChainTest>("AdeptButtons");
        UiButton("AddAdept", adeptButtons.gameObject, adeptButtons.UIaddAdept, sfx.PlaySoundClick);
        UiButton("RemoveAdept", adeptButtons.gameObject, adeptButtons.UIremoveAdept, sfx.PlaySoundClick);
        var shaman = Add<Shaman>("Shaman", null, 6, 4);
        shaman.animator = shaman.gameObject.AddComponent<Animator>();
        shaman.gameObject.AddComponent<CircleCollider2D>();
        Add<GoToScore>("GoToScore");
    }

    static void GameOver()
    {
        MainCamera();
        var score = Add<GameOverScore>("GameOverScore");
        score.scoreText = Add<Text>("Score", score.gameObject);
        score.scoreTextBg = Add<Text>("ScoreShadow", score.gameObject);
        Add<BackToMenu>("BackToMenu");
        Add<GoToGame>("GoToGame");
    }

    // The example of the general behaviours
    static void Behaviours()
    {
        MainCamera();
        var cube = Add<Renderer>("Cube");
        cube.gameObject.AddComponent<Sequences>().cube = cube.transform;
        Add<Paths>("Paths").target = Obj("PathTarget").transform;
        var moving = Add<TranslateObject>("Moving", null, 0, 3);
        Add<Follow>("Follower", null, 0, 2).target = moving.transform;
        Add<DragTarget>("Draggable", null, 0, -3).gameObject.AddComponent<CircleCollider2D>();
        Add<RotateObject>("Rotator");
        var fade = Add<FadeLight>("FadingLight");
        fade.lightToDim = fade.gameObject.AddComponent<Light>();
        Add<AdeptMoveProperties>("AdeptMoveProperties");
    }
}
