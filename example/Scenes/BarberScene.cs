/*
 * Builds the barber round object by object and wires the components' references to one another.
 * Build makes the camera, the head with its markers and style groups, the tools, the camera paths,
 * the canvas with its panels and popups, and the service objects, then returns null, so nothing
 * runs after the first frame. Helpers make the repeated pieces: hidden variant children, per-color
 * style groups, tool variants, path points, tool panels and element buttons. Button actions are
 * lambdas over the built components, so each one calls into them only when its button is pressed.
 */
using UnityEngine;
using UnityEngine.UI;
using static Example.Kit;

namespace Example
{
    /// <summary>
    /// The barber round as its scene file holds it. Screen x,y is world x,y: the head faces the
    /// camera at the origin, its markers at (-1, 0), (1, 0), (0, -0.5) and (0, -1.5).
    /// </summary>
    public static class BarberScene
    {
        /// <summary>
        /// A color's index is its number: Styles names color groups by it, Tools names the spray
        /// variants by it, and Panel's color buttons pass it to SetColor.
        /// </summary>
        static readonly string[] Colors = { "Black", "Brown", "Blond" };
        // Tool numbers as InstrumentActivate counts them.
        static readonly string[] ToolNames = { "Razor", "Spray", "Comb", "Spinner", "Scissor", "ElectroRazor" };

        public static System.Action Build()
        {
            // At z -10, in front of the head at the origin, with the MainCamera tag that
            // Camera.main looks for.
            var cam = Obj("MainCamera", null, 0, 0, -10);
            cam.tag = "MainCamera";
            cam.AddComponent<Camera>();
            var camMove = cam.AddComponent<CamMove>();
            camMove.speed = 5;

            var gc = Obj("GameController").AddComponent<GameController>();
            var gm = Obj("GameManager").AddComponent<GameManager>();
            gc.camera = cam.transform;
            gc.cameraMove = camMove;

            // The hipster, his head and the points where the tools work.
            var hipster = Obj("Hipster").transform;
            gc.hipster = hipster;
            gc.AnimatorHipster = hipster.gameObject.AddComponent<Animator>();
            gc.AnimationEvents = hipster.gameObject.AddComponent<AnimEvents>();
            var head = Obj("HeadContainer", hipster).AddComponent<HeadContainer>();
            gc.headContainer = head;
            head.PointDefault = Obj("PointDefault", head.transform).transform;
            // The markers sit on the head itself; the matching points below sit on the hipster at
            // the same x, y.
            head.targetBak1 = Marker("TargetBak1", head.transform, -1, 0);
            head.targetBak2 = Marker("TargetBak2", head.transform, 1, 0);
            head.targetMusr = Marker("TargetMusr", head.transform, 0, -0.5f);
            head.targetBred = Marker("TargetBred", head.transform, 0, -1.5f);
            head.glasses = Variants("Glasses", head.transform, 3);
            head.haires = Variants("Hair", head.transform, 3);
            head.skins = Variants("Skin", head.transform, 3);
            // The head's style groups start with only the Black group and its style 0 shown;
            // glasses, hair and skin variants all start hidden.
            head.Baks = Styles("Baks", head.transform, 3, true);
            head.Musrashes = Styles("Musr", head.transform, 5, true);
            head.Breds = Styles("Bred", head.transform, 5, true);
            // Same x, y as the head markers, half a unit nearer the camera.
            gc.pointBak1 = Obj("PointBak1", hipster, -1, 0, -0.5f).transform;
            gc.pointBak2 = Obj("PointBak2", hipster, 1, 0, -0.5f).transform;
            gc.pointMusr = Obj("PointMusr", hipster, 0, -0.5f, -0.5f).transform;
            gc.pointbred = Obj("PointBred", hipster, 0, -1.5f, -0.5f).transform;

            // The tool in the hands: one parent per tool, a variant child per type, spray's by color.
            gc.instr = Obj("Instrument", null, 3, -3, -1).transform;
            // The number after each tool is the timeJob given to all three of its variants, e.g.
            // each spinner variant gets 0.5.
            gc.Razor = Tools("Razor", gc.instr, 1);
            gc.Spray = Tools("Spray", gc.instr, 1);
            gc.comb = Tools("Comb", gc.instr, 1);
            gc.Spinner = Tools("Spinner", gc.instr, 0.5f);
            gc.Scissor = Tools("Scissor", gc.instr, 1);
            gc.ElectroRazer = Tools("ElectroRazor", gc.instr, 1.5f);

            // Camera paths.
            var points = Obj("PointsContainer").AddComponent<PointsContainer>();
            gc.pointContainer = points;
            // Flat x, y, z triples, one child point each: Zoom gets three points, (0, 0.5, -9),
            // (0, 0.2, -6) and (0, 0, -4), and each other path two.
            points.zoom = Path("Zoom", points.transform, 0, 0.5f, -9, 0, 0.2f, -6, 0, 0, -4);
            points.Bar1Pos = Path("Bar1Pos", points.transform, -3, 0, -6, -2.5f, 0, -3);
            points.Bar2Pos = Path("Bar2Pos", points.transform, 3, 0, -6, 2.5f, 0, -3);
            points.Musr = Path("MusrPos", points.transform, 0, -1, -6, 0, -0.5f, -3);
            points.Bred = Path("BredPos", points.transform, 0, -2, -6, 0, -1.5f, -3);
            // The camera starts aimed at PointDefault, at the head's origin.
            camMove.target = head.PointDefault;

            // The screen: GameGUI 0 elements, 1 the HUD, 2 the target face, 8-10 the tool panels.
            var canvas = Obj("Canvas").transform;
            // Eleven slots so that 8 to 10 exist; slots 3 to 7 get empty objects so no slot below
            // 8 is left null.
            gc.GameGUI = new GameObject[11];
            var elements = gc.GameGUI[0] = Obj("ElementsPanel", canvas);
            var hud = gc.GameGUI[1] = Obj("Hud", canvas);
            gc.GameGUI[2] = Obj("FaceGUI", canvas);
            for (int i = 3; i < 8; i++)
            {
                gc.GameGUI[i] = Obj("GameGUI" + i, canvas);
            }

            gc.FaceGUI = gc.GameGUI[2].transform;
            // On the target face every color group is active and every style hidden, unlike the
            // head's groups.
            gc.BaksGUI = Styles("BaksGUI", gc.FaceGUI, 3, false);
            gc.MusrGUI = Styles("MusrGUI", gc.FaceGUI, 5, false);
            gc.BredsGUI = Styles("BredsGUI", gc.FaceGUI, 5, false);
            // The index passed to Panel is the panel's own GameGUI slot; its buttons pass it to
            // SprayVariant and SprayVariantOFF.
            gc.GameGUI[8] = Panel(gc, canvas, 8, "Bak", "Razor", "Spray", "Spinner", "Scissor");
            gc.GameGUI[9] = Panel(gc, canvas, 9, "Musr", "ElectroRazor", "Spray", "Comb", "Spinner", "Scissor");
            gc.GameGUI[10] = Panel(gc, canvas, 10, "Bred", "Razor", "Spray", "Comb", "Spinner", "Scissor");
            // Arguments are element number, point number, camera view and the panel slot to open;
            // Bak1 and Bak2 share element 0 and panel 8 but have their own points and views.
            Element("ElementBak1", elements.transform, gc, 0, 0, camMove.Bak1Pos, 8);
            Element("ElementBak2", elements.transform, gc, 0, 1, camMove.Bak2Pos, 8);
            Element("ElementMusr", elements.transform, gc, 1, 2, camMove.MusrPos, 9);
            Element("ElementBred", elements.transform, gc, 2, 3, camMove.BredPos, 10);

            gc.textTimerGame = Txt("TimerText", hud.transform, "0:45");
            gc.timerG = 45;
            gc.TimerResult = 2;
            gc.camZoom = true;
            Btn("Pause", hud.transform, () => gm.ButtonPause(true));
            Btn("ZoomIn", hud.transform, camMove.ZoomPlus);
            Btn("ZoomOut", hud.transform, camMove.ZoomMinus);

            // Popups.
            gm.popupPause = Obj("PopupPause", canvas, false);
            gm.popupPause.AddComponent<WindowCheck>();
            Btn("Resume", gm.popupPause.transform, () => gm.ButtonPause(false));
            Btn("Restart", gm.popupPause.transform, gm.ButtonRestart);
            gm.popupWin = Obj("PopupWin", canvas, false);
            gm.starsEnabled = new GameObject[3];
            gm.starsDisabled = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                gm.starsEnabled[i] = Obj("Star" + i, gm.popupWin.transform);
                gm.starsDisabled[i] = Obj("StarOff" + i, gm.popupWin.transform);
            }

            gm.textScores = Txt("Scores", gm.popupWin.transform);
            gm.PlusMoneyWin = Txt("PlusMoney", gm.popupWin.transform);
            gm.TimeWin = Txt("TimeWin", gm.popupWin.transform);
            Btn("ShopWin", gm.popupWin.transform, gm.OnShowShopWin);
            Btn("WinRestart", gm.popupWin.transform, gm.ButtonRestart);
            gm.popupLose = Obj("PopupLose", canvas, false);
            Btn("LoseRestart", gm.popupLose.transform, gm.ButtonRestart);
            gm.popupShop = Obj("PopupShop", canvas, false);
            // Three listeners in order: hide the shop, unpause, then switch the targets back on.
            Btn("ShopClose", gm.popupShop.transform, () => gm.popupShop.SetActive(false),
                () => gm.ButtonPause(false), () => gc.ONOFFTargets(true));
            gm.popupNoMoney = Obj("PopupNoMoney", canvas, false);
            gm.popupTutor = Obj("PopupTutor", canvas, false);
            Btn("TutorClose", gm.popupTutor.transform, () => gm.popupTutor.SetActive(false));
            gm.StarCoin = 5;

            // Shown only while a popup is open.
            var showHide = Obj("ShowHide", canvas).AddComponent<BuyAndWin.ShowHide>();
            // Only the pause, win and lose popups are listed; the shop, no-money and tutor popups
            // are not.
            showHide.menu = new[] { gm.popupPause, gm.popupWin, gm.popupLose };
            showHide.btn1 = Btn("MainMenu", canvas, gm.ButtonMainMenu).gameObject;
            showHide.btn2 = Btn("Shop", canvas, gm.OnShowShop).gameObject;

            var ads = Obj("AdsIndicator", canvas);
            ads.AddComponent<Image>();
            ads.AddComponent<TestAdsScene>();
            Txt("AdsTime", ads.transform);

            var audio = Obj("AudioManager").AddComponent<AudioManager>();
            audio.music = Obj("Music", audio.transform).AddComponent<AudioSource>();
            audio.button = Obj("ButtonSound", audio.transform).AddComponent<AudioSource>();
            // The button sound source starts disabled; the music source stays enabled.
            audio.button.enabled = false;
            var flag = Obj("SceneFlag").AddComponent<SetSceneFlag>();
            flag.eventWindow = SetSceneFlag.Event.onEnable;
            flag.isGame = true;
            Obj("MainActivityAdapter").AddComponent<MainActivityAdapter>();
            var remote = Obj("RemoteConfigManager").AddComponent<Services.Remote.RemoteConfigManager>();
            // Keys and values are parallel lists: StarCoin pairs with 10, while the GameManager's
            // StarCoin is set to 5 above.
            remote.keys.Add("StarCoin");
            remote.values.Add(10);
            // No after-first-frame action for this scene.
            return null;
        }

        // A target marker: tappable and glowing.
        static Transform Marker(string name, Transform parent, float x, float y)
        {
            var marker = Obj(name, parent, x, y);
            marker.AddComponent<SphereCollider>();
            marker.AddComponent<ParticleSystemRenderer>();
            return marker.transform;
        }

        static Transform Variants(string name, Transform parent, int count)
        {
            // Children named name0 up to name(count-1), all inactive under an active root, e.g.
            // Glasses0, Glasses1, Glasses2.
            var root = Obj(name, parent).transform;
            for (int i = 0; i < count; i++)
            {
                Obj(name + i, root, false);
            }

            return root;
        }

        // One parent per color, a child per style: on the head color 0 style 0 shows, on the target
        // face nothing until picked.
        static Transform[] Styles(string name, Transform parent, int styles, bool head)
        {
            var colors = new Transform[3];
            for (int c = 0; c < 3; c++)
            {
                // Names join group, color and style, e.g. MusrBrown4 is style 4 of the brown
                // mustache group.
                colors[c] = Obj(name + Colors[c], parent, !head || c == 0).transform;
                for (int s = 0; s < styles; s++)
                {
                    Obj(name + Colors[c] + s, colors[c], head && c == 0 && s == 0);
                }
            }

            return colors;
        }

        static Transform Tools(string name, Transform parent, float timeJob)
        {
            var tool = Obj(name, parent).transform;
            for (int i = 0; i < 3; i++)
            {
                // Spray variants are named by color (SprayBlack, SprayBrown, SprayBlond), the
                // others by number (Razor0 to Razor2); all start inactive.
                var variant = Obj(name + (name == "Spray" ? Colors[i] : i.ToString()), tool, false);
                variant.AddComponent<TimeJobInstrument>().timeJob = timeJob;
            }

            return tool;
        }

        static Transform Path(string name, Transform parent, params float[] xyz)
        {
            var path = Obj(name, parent).transform;
            for (int i = 0; i < xyz.Length; i += 3)
            {
                // Point i / 3 is named by its order, e.g. the third triple of Zoom becomes Zoom2.
                Obj(name + i / 3, path, xyz[i], xyz[i + 1], xyz[i + 2]);
            }

            return path;
        }

        // A tool panel: the tool buttons, then the three spray colors, hidden until the spray shows them.
        static GameObject Panel(GameController gc, Transform canvas, int index, string element, params string[] tools)
        {
            var panel = Obj(element + "Tools", canvas, false);
            foreach (var tool in tools)
            {
                // A tool's position in ToolNames is its number: the spray, 1, opens this panel's
                // color choice, and any other tool is activated by its number, e.g. Comb by 2.
                int id = System.Array.IndexOf(ToolNames, tool);
                if (id == 1)
                {
                    Btn(element + tool, panel.transform, () => gc.SprayVariant(index));
                }
                else
                {
                    Btn(element + tool, panel.transform, () => gc.ActivateUpgradeElement(id));
                }
            }

            for (int c = 0; c < 3; c++)
            {
                // A for loop's variable is shared by every lambda made in the loop, so without
                // this copy each color button would pass 3.
                int color = c;
                // A color button sets the color, activates tool 1, the spray, then calls
                // SprayVariantOFF with this panel's slot.
                var button = Btn(element + "Color" + c, panel.transform, () => gc.SetColor(color),
                    () => gc.ActivateUpgradeElement(1), () => gc.SprayVariantOFF(index));
                // Each color button also carries its color index in a ColorSpray component.
                button.gameObject.AddComponent<ColorSpray>().indexColor = c;
                button.gameObject.SetActive(false);
            }

            return panel;
        }

        static void Element(string name, Transform parent, GameController gc, int element, int point,
            UnityEngine.Events.UnityAction view, int panel)
        {
            // Five listeners in order: pick the element, place the tool at the point, move the
            // camera, call InstrumentGUIOFF, then show the panel.
            Btn(name, parent, () => gc.SetElement(element), () => gc.PositionInstrumentInit(point), view,
                gc.InstrumentGUIOFF, () => gc.GameGUI[panel].SetActive(true));
        }
    }
}
