/*
 * Assembles the game's main scene from code and then drives it. The constructor creates each
 * object under an inactive root, adds the game's components and fills their public references to
 * one another. Activate then turns the root on and runs one frame. Restart has to come before a
 * new Scene, since it drops every existing object through Host.Reset and writes back the game's
 * static fields as they were the first time it ran. After activation, Tap and StepUntil feed input
 * and advance frames, and the public fields let callers reach each built component directly. The
 * builder methods depend on their order, as later ones look up or reuse objects that earlier ones
 * made.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace GameStart
{
    /// <summary>
    /// Builds in code what the game's main scene holds, as Unity would load it: every object inactive under
    /// one root, public fields wired, then the root switched on. The tests reuse it.
    /// </summary>
    public sealed class Scene
    {
        /// <summary>
        /// Layer numbers become bit masks wherever hits are filtered: GroundLayer 8 gives 1
        /// &lt;&lt; 8 = 256 for the hero's rays, UILayer 5 gives 32 for the jump plane, and
        /// CharacterLayer 10 gives 1024 for the character row; PlayerLayer only marks the hero.
        /// </summary>
        public const int UILayer = 5, GroundLayer = 8, PlayerLayer = 9, CharacterLayer = 10;
        /// <summary>The middle of the screen, where a tap lands on the jump plane.</summary>
        public static readonly Vector2 ScreenCenter = new Vector2(960, 540);

        /// <summary>
        /// Parent of every object built here; while it is off, nothing under it is active in the
        /// hierarchy, and Activate is what turns it on.
        /// </summary>
        public readonly GameObject Root;
        public Camera Camera;
        public CameraFollow Follow;
        public JumpButton Jump;
        public GameObject Teacher;
        public HeroMove Hero;
        public PlayerTrans Lives;
        public Rigidbody2D HeroBody;
        public BackMusic HeroSounds;
        public MusicChangePlay ChangeMusic;
        public BackMusic Music;
        public StageControlManage Stages;
        public GameObject Stage1;
        public moveBackRode Background;
        public UiControl Ui;
        public Game_JsonWrite Save;
        public Example Ads;
        public Text AdsInformation;
        public DIeEffectUI DiePanel;
        public ContinueTimeEffect Countdown;
        public Text CountdownText;
        public GameObject NoThanks;
        public PictureControl Pictures;
        /// <summary>
        /// Nine slots, one per collection picture built in BuildCharacterSelect, indexed by the
        /// picture numbers 0 to 8.
        /// </summary>
        public rotate_Image[] PictureCards = new rotate_Image[9];
        public RaySocal Characters;
        public GameObject CharacterRow;
        public CoinEffect ClearCoin;
        /// <summary>A button's transform, for the handlers that animate the button pressed.</summary>
        public Transform Button;

        /// <summary>
        /// Each writable static field of UiControl's assembly, paired with the value it held when
        /// the first Restart ran; null until then.
        /// </summary>
        static List<(FieldInfo field, object value)> statics;

        /// <summary>Drops the world and puts the game's static fields back as a fresh start of the app has them.</summary>
        public static void Restart()
        {
            // Host.Reset goes first, so the previous world's objects, coroutines and pending
            // invokes are gone before any static is written back.
            Host.Reset();
            // The snapshot is taken once, on the first call, so that call has to come before any
            // game code changes a static, or the changed value is what every later Restart
            // restores.
            if (statics == null)
            {
                statics = new List<(FieldInfo, object)>();
                // Types with open generic parameters are skipped because their static fields
                // cannot be read, and readonly and const fields are skipped because SetValue
                // cannot change them.
                foreach (var type in typeof(UiControl).Assembly.GetTypes())
                    if (!type.ContainsGenericParameters && !type.Name.Contains('<'))
                        foreach (var f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                            if (!f.IsInitOnly && !f.IsLiteral && !f.Name.Contains('<')) statics.Add((f, f.GetValue(null)));
            }
            // Arrays are restored as copies, so writes into an array during one session stay out
            // of the snapshot used by the next Restart; the copy is shallow, so elements that are
            // objects are still shared.
            foreach (var (field, value) in statics) field.SetValue(null, value is Array a ? a.Clone() : value);
        }

        /// <summary>
        /// Every object gets a RectTransform, which lets BuildScreens cast a found transform to
        /// RectTransform; the position is local to the parent, and an object made active still
        /// stays inactive in the hierarchy while Root is off.
        /// </summary>
        static GameObject Obj(string name, Transform parent, bool active = true, float x = 0, float y = 0, float z = 0)
        {
            var go = new GameObject(name, typeof(RectTransform));
            go.transform.SetParent(parent);
            go.transform.localPosition = new Vector3(x, y, z);
            go.SetActive(active);
            return go;
        }

        static T Add<T>(string name, Transform parent, bool active = true) where T : Component => Obj(name, parent, active).AddComponent<T>();

        static AudioClip Clip(string name, float seconds = 1) => AudioClip.Create(name, (int)(44100 * seconds), 1, 44100, false);

        /// <summary>
        /// Numbers the clips after the base name, so Clips("effect", 4) gives effect0 to effect3.
        /// </summary>
        static AudioClip[] Clips(string name, int count)
        {
            var clips = new AudioClip[count];
            for (int i = 0; i < count; i++) clips[i] = Clip(name + i);
            return clips;
        }

        /// <summary>
        /// Places a 2D box collider centred at the local x and y, sized width by height, on the
        /// given layer.
        /// </summary>
        static BoxCollider2D Box(string name, Transform parent, float x, float y, float width, float height, int layer)
        {
            var go = Obj(name, parent, true, x, y);
            go.layer = layer;
            var box = go.AddComponent<BoxCollider2D>();
            box.size = new Vector2(width, height);
            return box;
        }

        public Scene()
        {
            Root = new GameObject("Scene");
            // The root is switched off before anything is added, so, as in a loaded scene, the
            // components added below do not start until Activate, by which time every reference is
            // set.
            Root.SetActive(false);
            var root = Root.transform;
            var canvas = Obj("Canvas", root).transform;

            Ui = Add<UiControl>("UiControl", root);
            Save = Add<Game_JsonWrite>("Save", root);
            // UiControl and the save component each hold the other, so both links are set here.
            Save.uiControl_Save = Ui;
            Ui.game_Save = Save;

            // Sounds: the MusicControl object with its sound-effect player, the background music, the click.
            var musicControl = Obj("MusicControl", root);
            musicControl.tag = "MusicControl";
            var changeObj = Obj("1ChangeMuc", musicControl.transform);
            changeObj.AddComponent<AudioSource>();
            ChangeMusic = changeObj.AddComponent<MusicChangePlay>();
            ChangeMusic.audio_Array = Clips("effect", 4);
            var musicObj = Obj("BackgroundMusic", root);
            Ui.BackMusicAudioObj = musicObj.AddComponent<AudioSource>();
            Music = musicObj.AddComponent<BackMusic>();
            Music.backGroundMusic = Clips("track", 3);
            Music.isNeedRawMusic = Music.IsbackMusic = Music.isAwakePlayAudio = true;
            Ui.backGroundMusic = Music;
            Ui.clickUI_AudioBtn = Add<AudioSource>("ClickSound", root);
            Ui.clickUI_AudioBtn.clip = Clip("click", 0.2f);

            // The stages, with one stage root holding the ground and a gap from x 30 to 36.
            Stages = Add<StageControlManage>("Stages", root);
            Stages.ui_Control = Ui;
            Ui.stageManage = Stages;
            Stage1 = Obj("Stage1", Stages.transform);
            // Only one stage root is listed, so StageControlManage.levelNumber has to stay 1:
            // int_StageControl switches on stageArray[levelNumber - 1], and any other value falls
            // outside this one-element array.
            Stages.stageArray = new[] { Stage1 };
            // Ground0, centred at x 12.5 and 35 wide, spans x -5 to 30; Ground1, centred at 68 and
            // 64 wide, spans 36 to 100. That leaves the 6-unit gap from 30 to 36 that the run
            // falls into; both boxes are 10 tall with their tops at y 0.
            Box("Ground0", Stage1.transform, 12.5f, -5, 35, 10, GroundLayer);
            Box("Ground1", Stage1.transform, 68, -5, 64, 10, GroundLayer);

            // The hero, at scale 0.8 as HeroMove's rays expect, standing on the ground.
            var heroObj = Obj("Hero", root, true, 0, 0.4f);
            // The Player tag is what TriggerChildSetActiveTrue checks before it shows its
            // children.
            heroObj.tag = "Player";
            heroObj.layer = PlayerLayer;
            heroObj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            HeroBody = heroObj.AddComponent<Rigidbody2D>();
            heroObj.AddComponent<BoxCollider2D>();
            var animator = heroObj.AddComponent<Animator>();
            Hero = heroObj.AddComponent<HeroMove>();
            Lives = heroObj.AddComponent<PlayerTrans>();
            var view = Obj("ViewSprite", heroObj.transform);
            view.AddComponent<AudioSource>();
            HeroSounds = view.AddComponent<BackMusic>();
            // Four hero sounds in a fixed order (run, die, jump, land); this array order is the
            // order BackMusic receives.
            HeroSounds.backGroundMusic = new[] { Clip("run"), Clip("die"), Clip("jump", 0.3f), Clip("land", 0.3f) };
            var sprite = Obj("Sprite", heroObj.transform);
            sprite.AddComponent<SpriteRenderer>();
            // The sprite's 0.7 scale sits under the hero's 0.8, giving it a world scale of 0.56.
            sprite.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
            Hero.aniMove = animator;
            Hero.MySpriteOBJ = sprite;
            // Only colliders on layer 8 fall in the mask 256, so of the objects built here the
            // hero's ground rays see only the two ground boxes.
            Hero.RayLayer = 1 << GroundLayer;
            Hero.jumpParticle = Particles("JumpParticle", heroObj.transform);
            Hero.moveParticle = Particles("MoveParticle", heroObj.transform);
            Hero.downParticle = Particles("DownParticle", heroObj.transform);
            Hero.ui_Control = Ui;
            Hero.stage_Control = Stages;
            Hero.change_Music = ChangeMusic;
            Ui.heroMove = Hero;

            // The camera with the jump plane in front of it, and the jump input.
            var cameraObj = Obj("Main Camera", root, true, 0, 2, -10);
            Camera = cameraObj.AddComponent<Camera>();
            Camera.orthographicSize = 6;
            Follow = cameraObj.AddComponent<CameraFollow>();
            Follow.followPoint = heroObj.transform;
            // The jump plane is a child of the camera at local z 5, so it stays in front of the
            // camera as it follows; its 40 by 20 box on UILayer is the one collider that
            // JumpButton's mask of 32 below selects.
            var plane = Obj("PlaneJumpMesh", cameraObj.transform, true, 0, 0, 5);
            plane.layer = UILayer;
            plane.AddComponent<BoxCollider>().size = new Vector3(40, 20, 0.1f);
            // The jump input starts inactive; UiControl holds it as jump_ImputObj.
            Jump = Add<JumpButton>("JumpInput", root, false);
            Jump.TouchCamera = Camera;
            Jump.IncludeThisLayer = 1 << UILayer;
            Jump.hero_MoveJump = Hero;
            Ui.jump_ImputObj = Jump.gameObject;

            Background = Add<moveBackRode>("Background", root);
            Background.childBackArray = new[] { Obj("Back0", Background.transform), Obj("Back1", Background.transform) };
            // Each of the two back pieces gets a reset distance of -40, one entry per piece in the
            // same order.
            Background.DistanceResetPointArray = new[] { -40, -40 };
            Ui.backGround_UI = Background;

            // BuildHud runs after the jump input exists, since it hands the teacher image to Jump,
            // and before BuildScreens, which finds GameUI_Star under the canvas by name.
            BuildHud(canvas);
            BuildScreens(canvas);
            BuildCharacterSelect(canvas);
            BuildAds(root);
            Button = Obj("Button", canvas).transform;
        }

        /// <summary>
        /// With playOnAwake off, the hero's particles stay still when the scene is switched on.
        /// </summary>
        static ParticleSystem Particles(string name, Transform parent)
        {
            var ps = Add<ParticleSystem>(name, parent);
            ps.playOnAwake = false;
            return ps;
        }

        static Text Txt(string name, Transform parent, bool active = true) => Add<Text>(name, parent, active);
        static Image Img(string name, Transform parent, bool active = true) => Add<Image>(name, parent, active);

        void BuildHud(Transform canvas)
        {
            var hud = Obj("UI0", canvas).transform;
            Ui.UI0stageNowNum = Txt("StageNum", hud);
            Ui.UI0InGameUI_StageName = Txt("StageName", hud);
            Ui.textUI0DistanceNum = Txt("Distance", hud);
            Teacher = Obj("TeacherImage", hud);
            Ui.UI0_Teacher_Text = Txt("Text", Teacher.transform);
            Jump.teacherImageObj = Teacher;
            // BuildScreens looks up the star counter by this name; after a rename, Find returns
            // null and the star particles get no target.
            var star = Obj("GameUI_Star", canvas);
            Txt("Text", star.transform);
        }

        void BuildScreens(Transform canvas)
        {
            var die = Obj("UI1Die", canvas, false);
            // The die panel starts hidden at six times scale, with its image also hidden.
            die.transform.localScale = Vector3.one * 6f;
            Obj("DieImage", die.transform, false);
            DiePanel = die.AddComponent<DIeEffectUI>();
            DiePanel.ui_contril = Ui;
            DiePanel.stageManage = Stages;
            Ui.uI1_dieEffect_Obj = die;

            var option = Obj("UI4Option", canvas, false).transform;
            Ui.uI4_OptionObj = option.gameObject;
            Ui.textUI4Title = Txt("Title", option);
            Ui.textUI4Sound = Txt("Sound", option);
            Ui.textUI4Vibrate = Txt("Vibrate", option);
            Ui.textUI4Language = Txt("Language", option);
            Ui.textUI4PrivacyPolicy = Txt("PrivacyPolicy", option);
            Ui.ui4_SoundObjOn = Obj("SoundOn", option);
            Ui.ui4_SoundObjOff = Obj("SoundOff", option);
            Ui.ui4_VibrateObjOn = Obj("VibrateOn", option);
            Ui.ui4_VibrateObjOff = Obj("VibrateOff", option);
            Ui.textUI4SoundOnText = Txt("Text", Ui.ui4_SoundObjOn.transform);
            Ui.textUI4SoundOffText = Txt("Text", Ui.ui4_SoundObjOff.transform);
            Ui.textUI4VibrateOnText = Txt("Text", Ui.ui4_VibrateObjOn.transform);
            Ui.textUI4VibrateOffText = Txt("Text", Ui.ui4_VibrateObjOff.transform);
            Ui.uI4_OpenSelectLanguage = Obj("LanguageOpen", option);
            // The language list starts hidden, while its opener shows the current language text.
            Ui.uI4_CloseSelectLanguage = Obj("LanguageList", option, false);
            Ui.textUI4LanguageShow = Txt("Text", Ui.uI4_OpenSelectLanguage.transform);

            var title = Obj("UI5Title", canvas).transform;
            Ui.uI5_TitleObj = title.gameObject;
            Ui.imageUI5Title = Img("Logo", title);
            Ui.textUI5Play = Txt("Play", title);
            Ui.UI5stageTitleNum = Txt("StageNum", title);
            Ui.UI5stageTitleName = Txt("StageName", title);

            var over = Obj("UI7GameOver", canvas, false).transform;
            Ui.ui7_GameOverUIObj = over.gameObject;
            Ui.imageUI7Title = Img("Title", over);

            var cont = Obj("UI8Continue", canvas, false).transform;
            Ui.ui8_ContinueUIObj = cont.gameObject;
            Ui.imageUI8Title = Img("Title", cont);
            Ui.textUI8VidoeOfcouse = Txt("Video", cont);
            Ui.gameObjUI8NoStarView = Obj("NoStarView", cont);
            Ui.gameObjUI8StarBuyLifeButton = Obj("StarBuyLife", cont);
            NoThanks = Obj("NoThanks", cont);
            Ui.textUI8NoThanks = Txt("Text", NoThanks.transform);
            CountdownText = Txt("Time", cont);
            // The countdown component lives on the continue panel itself and is wired to its
            // number text, the No thanks object and text, and UiControl.
            Countdown = cont.gameObject.AddComponent<ContinueTimeEffect>();
            Countdown.text_time_Num = CountdownText;
            Countdown.text_Nothanks = Ui.textUI8NoThanks;
            Countdown.ui_Manage_InTime = Ui;
            Countdown.noThanks = NoThanks;
            var ani = Obj("UI8ContinueAni", canvas, false);
            Ui.ui8_ui0_ContinueAniObj = ani;
            Ui.UI8_ui0_ani = ani.AddComponent<Animator>();

            var clear = Obj("UI9Clear", canvas, false).transform;
            Ui.UI9clear_Obj = clear.gameObject;
            Ui.UI9Clear_StageText = Txt("StageNum", clear);
            Ui.UI9Clear_StageNameText = Txt("StageName", clear);
            Ui.UI9Clear_StageClearTitleImage = Img("Title", clear);
            Ui.UI9TextNext_Button = Txt("Next", clear);
            Ui.UI9Clear_RewardsName = Txt("Rewards", clear);
            Ui.UI9Clear_GetRewards_Text = Txt("Get", clear);
            Ui.UI9Clear_GetThreeRewards_Text = Txt("Treble", clear);
            Ui.UI9VideoGiftObj = Obj("VideoGift", clear);
            // The star particles and their mask start hidden, and particlMove starts disabled; its
            // target is the HUD star counter found by name under the canvas.
            Ui.UI9BackParticleMask = Obj("ParticleMask", clear, false);
            var stars = Obj("StarParticles", clear, false);
            stars.AddComponent<ParticleSystem>();
            var move = stars.AddComponent<particlMove>();
            move.enabled = false;
            // The cast holds because Obj gives every object a RectTransform.
            move.target = (RectTransform)canvas.Find("GameUI_Star");
            move.maskObj = Ui.UI9BackParticleMask;
            move.UIManage = Ui;
            Ui.UI9Particle_SystemObj = stars;
            ClearCoin = Img("Coin", clear).gameObject.AddComponent<CoinEffect>();
            ClearCoin.WaitTimeCoin = 0.5f;
            ClearCoin.audioObj_Change_Coin = ChangeMusic;
            Ui.clearStageParticle = Obj("ClearStageParticle", canvas, false);
        }

        void BuildCharacterSelect(Transform canvas)
        {
            var select = Obj("UI6Select", canvas, false).transform;
            Ui.uI6SelectCharactorObj = select.gameObject;
            Ui.imageUI6Actor = Img("Title", select);
            Ui.textUI6SelectButton = Txt("Select", select);
            Ui.textUI6Video = Txt("Video", select);
            Ui.textUI6MoneyGet = Txt("Money", select);
            Ui.textUI6MoneyGetView = Txt("MoneyView", select);

            // The character row: boxes named "0" to "4" on RaySocal's layer, 300 apart, under its ray at x 0.
            CharacterRow = Obj("CharacterRow", select);
            // Character i sits at local x i * 300, giving 0, 300, 600, 900 and 1200.
            for (int i = 0; i < 5; i++)
            {
                var character = Obj(i.ToString(), CharacterRow.transform, true, i * 300);
                character.layer = CharacterLayer;
                // Each box is 200 wide, so with 300 between centres there is a 100-unit space
                // between neighbours.
                character.AddComponent<BoxCollider>().size = new Vector3(200, 200, 10);
                character.AddComponent<Image>();
                var ani = character.AddComponent<RayAni>();
                ani.spriteAniArray = new[] { new Sprite(), new Sprite() };
                ani.SecondSpriteAniArray = new[] { new Sprite(), new Sprite() };
            }
            Characters = Add<RaySocal>("CharacterRay", select);
            // The ray object sits at z -50, in front of the row's 10-deep boxes at z 0.
            Characters.transform.localPosition = new Vector3(0, 0, -50);
            Characters.RayUI_Layer = 1 << CharacterLayer;
            Characters.UiControl_InCharactorRay = Ui;
            Characters.charactorParent = CharacterRow;
            // Each entry is the negative of a character's x: a row moved to -900 puts the box at
            // 900, character 3, at x 0 under the ray.
            Characters.charatorX_Array = new float[] { 0, -300, -600, -900, -1200 };
            Characters.selectButton = Obj("SelectButton", select);
            Characters.vidoeButton = Obj("VideoButton", select);
            Characters.starBuyButton = Obj("StarBuyButton", select);
            Characters.starBuyButtonView = Obj("StarBuyButtonView", select);

            // The daydream collection: nine pictures, each with its lock cover and unlock text.
            var collect = Obj("Collection", select).transform;
            Pictures = collect.gameObject.AddComponent<PictureControl>();
            Pictures.UI_InPicture = Ui;
            Pictures.saveGame_Collect = Save;
            Ui.picControl = Pictures;
            // The four arrays are made with nine slots here and filled in the loop, so index i
            // always means picture i, its texts and its card.
            Pictures.childObjParentArray = new GameObject[9];
            Pictures.textDreamTitleArray = new Text[9];
            Pictures.UnclockTextArray = new Text[9];
            Pictures.ClockTextArray = new Text[9];
            for (int i = 0; i < 9; i++)
            {
                var picture = Obj("Picture" + i, collect);
                picture.AddComponent<Image>();
                // Each picture starts locked: its backImage text shows, while the unlock text and
                // the title start hidden.
                Pictures.ClockTextArray[i] = Txt("backImage", picture.transform);
                Pictures.UnclockTextArray[i] = Txt("UnClockText", picture.transform, false);
                Pictures.textDreamTitleArray[i] = Txt("Title", picture.transform, false);
                PictureCards[i] = picture.AddComponent<rotate_Image>();
                // collectNumImage ties the card to picture index i, and its back and open objects
                // are the same texts that the PictureControl arrays hold.
                PictureCards[i].collectNumImage = i;
                PictureCards[i].BackImageObj = Pictures.ClockTextArray[i].gameObject;
                PictureCards[i].OpenTextObj = Pictures.UnclockTextArray[i].gameObject;
                Pictures.childObjParentArray[i] = picture;
            }
            // The choice panel starts hidden, and inside it the coin image and the share object
            // start hidden too.
            var panel = Obj("SelectPanel", collect, false).transform;
            Pictures.selecA_or_B_imageObj = panel.gameObject;
            Pictures.selectUIImage = Img("Photo", panel);
            Pictures.coinImage_UI = Img("Coin", panel, false);
            Pictures.ShareObj = Obj("Share", panel, false);
            Pictures.shareTalk_Text = Txt("Text", Pictures.ShareObj.transform);
            Pictures.button_Select0 = Obj("Choice1", panel);
            Pictures.button_Select2 = Obj("Choice2", panel);
            Pictures.button0StarObj = Obj("Star", Pictures.button_Select0.transform);
            Pictures.buttonView0 = Obj("Cover", Pictures.button_Select0.transform);
            Pictures.buttonView2 = Obj("Cover", Pictures.button_Select2.transform);
            Pictures.Button0Text = Txt("Text", Pictures.button_Select0.transform);
            Pictures.Button2Text = Txt("Text", Pictures.button_Select2.transform);
            Pictures.sellect0_Text = Txt("Dream1", panel);
            Pictures.sellect2_Text = Txt("Dream2", panel);
        }

        void BuildAds(Transform root)
        {
            Ads = Add<Example>("Ads", root);
            AdsInformation = Txt("Information", Ads.transform);
            // information is a non-public instance field of Example, so it is set by reflection;
            // if it is renamed, GetField returns null and SetValue throws a
            // NullReferenceException.
            typeof(Example).GetField("information", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Ads, AdsInformation);
            Ads.ShowTEXT = Txt("ShowText", Ads.transform);
            Ads.uiManage = Ui;
            Ui.example_Ads = Ads;
        }

        /// <summary>Switches the scene on and runs its first frame (Start).</summary>
        public Scene Activate()
        {
            // Switching the root on makes the whole built tree active in the hierarchy; the one
            // Step then runs Start on the scripts and, in that same frame, FixedUpdate, physics
            // and Update.
            Root.SetActive(true);
            Host.Step();
            return this;
        }

        /// <summary>A finger down on the screen for one frame, then up for one frame.</summary>
        public static void Tap(Vector2 position)
        {
            // A tap spans two frames, 0.04 s of game time at timeScale 1: the press is seen in the
            // first frame and the release in the second.
            Host.MouseDown(position);
            Host.Step();
            Host.MouseUp(position);
            Host.Step();
        }

        /// <summary>Runs frames until the condition holds; false if it never does within the frames.</summary>
        public static bool StepUntil(Func<bool> condition, int frames = 600)
        {
            // The condition is checked before each frame, so a condition that is already true
            // returns at once with no frame run; after the given number of frames it is checked
            // one last time. With frames set to 100, at most 100 frames run, which is 2 s of game
            // time at timeScale 1.
            for (int i = 0; i < frames; i++)
            {
                if (condition()) return true;
                Host.Step();
            }
            return condition();
        }
    }
}
