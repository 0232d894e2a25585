/*
 * Builds the operation scene: a camera with its base point, seven body sub-parts each with a
 * camera point, a tappable point and a row of wounds, the instrument bodies, the stock entries for
 * counted instruments, the GUI with its wound and instrument buttons, and the GameManager's
 * popups. Private fields are filled through Kit.Set and public ones directly. The instruments
 * list, the instrument buttons and the count texts are all indexed by (int)InstrumentType. Build
 * returns null, so nothing runs after the first frame.
 */
using System;
using System.Collections.Generic;
using GameCore;
using GameCore.Shop;
using OperateNowHospital;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    // Scene `hospital`: the operation. Screen x,y is world x,y; the wounds and points lie at z 0,
    // the camera well in front of them at every point it moves to.
    public static class HospitalScene
    {
        public static Action Build()
        {
            var cam = Kit.Obj("Main Camera", null, 960, 540, -200);
            cam.tag = "MainCamera";
            cam.AddComponent<Camera>();

            var hospital = Kit.Obj("Hospital");
            var controller = hospital.AddComponent<OperateNowHospital.GameController>();
            var mover = hospital.AddComponent<CameraMover>();
            // The base point starts where the camera does, at (960, 540, -200).
            Kit.Set(mover, "basePoint", Kit.Obj("CamPoint_Base", null, 960, 540, -200).transform);
            Kit.Set(mover, "focusDistance", 100f);
            Kit.Set(controller, "woundsCountByDifficulty", new List<int> { 1, 2, 3 });
            Kit.Set(controller, "sessionTime", 60f);

            // Sub-part p (BodySubPart order) is row p, its points at x 1650 and its wounds from
            // x 150; the digits are the wounds' WoundType values, 30 wounds in hierarchy order.
            // The torso holds each of its two types twice.
            string types = "01234" + "41230" + "2525" + "3215" + "0245" + "1340" + "2530";
            // k numbers wounds across all rows and indexes the type digits, so each row's wounds
            // continue the numbering of the row before.
            int k = 0;
            for (int p = 0; p < 7; p++)
            {
                // Rows are 140 apart from y 100: row 0 at 100, row 6 at 940.
                float y = 100 + 140 * p;
                var camPoint = Kit.Obj("CamPoint_" + (BodySubPart)p, null, 1650, y, -150);
                // The camera point is at z -150, and this child 150 further along local z, so the
                // tappable point lands at world z 0 with the wounds.
                var point = Kit.Obj("Point_" + (BodySubPart)p, camPoint.transform, 0, 0, 150);
                point.AddComponent<SphereCollider>().radius = 50;
                point.AddComponent<WoundsPoint>().bodySubPart = (BodySubPart)p;
                // Rows 0 and 1 get five wounds and the other five rows four: 2 * 5 + 5 * 4 = 30,
                // one per type digit.
                for (int c = 0; c < (p < 2 ? 5 : 4); c++, k++)
                {
                    // Wounds are 250 apart from x 150, so the fifth sits at 1150, left of the
                    // points at 1650.
                    var wound = Kit.Obj("Wound_" + k, hospital.transform, 150 + 250 * c, y).AddComponent<Wound>();
                    wound.bodySubPart = (BodySubPart)p;
                    // A digit character minus '0' gives its number, e.g. '3' gives WoundType 3.
                    wound.woundType = (WoundType)(types[k] - '0');
                    // A pulse collider at the wound's centre and a patch collider 90 to either
                    // side, tagged with the controller's pulse and patch tags.
                    Collider("Pulse_" + k, wound.transform, 0, 40, OperateNowHospital.GameController.pulsePointTag);
                    Collider("PatchPoint_" + k + "_0", wound.transform, -90, 30, OperateNowHospital.GameController.patchPointTag);
                    Collider("PatchPoint_" + k + "_1", wound.transform, 90, 30, OperateNowHospital.GameController.patchPointTag);
                    // The indicator and the patch start inactive.
                    Kit.Set(wound, "indicator", Kit.Obj("Indicator_" + k, wound.transform, false));
                    Kit.Set(wound, "patch", Kit.Obj("Patch_" + k, wound.transform, false));
                }
            }

            var root = Kit.Obj("Instruments", null, 960, 1000);
            Kit.Set(controller, "instrumentsRoot", root.transform);
            var instruments = new List<InstumentInfo>();
            // One body per enum value from Forceps up to the one before None, all under
            // Instruments.
            for (var t = InstrumentType.Forceps; t < InstrumentType.None; t++)
            {
                instruments.Add(new InstumentInfo { type = t, body = Kit.Obj("Body_" + t, root.transform) });
            }
            Kit.Set(controller, "instruments", instruments);
            // Indexed by (int)type, as the list is filled in enum order.
            var needle = instruments[(int)InstrumentType.Needle].body.AddComponent<NeedleSimple>();
            needle.stitches = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                needle.stitches[i] = Kit.Obj("Stitch_" + i, needle.transform, false);
            }
            instruments[(int)InstrumentType.Syringe].body.AddComponent<Animator>();

            // Each counted instrument (a shop item) keeps its stock under PlayerPrefs key has<Name>.
            var items = new GameObject("ItemManager").AddComponent<ItemManager>();
            foreach (OperateNowHospital.ShopItemType s in Enum.GetValues(typeof(OperateNowHospital.ShopItemType)))
            {
                // Matched by enum name, not value, so only shop item types that share a name with
                // an InstrumentType get a stock entry.
                if (Enum.IsDefined(typeof(InstrumentType), s.ToString()))
                {
                    items.items.Add(new ShopItem { name = s.ToString(), varHasItem = "has" + s });
                }
            }

            var gui = Kit.Obj("GUI").AddComponent<GameGUI>();
            Kit.Set(gui, "timeText", Kit.Txt("Time", gui.transform));
            Kit.Set(gui, "levelText", Kit.Txt("Level", gui.transform));
            Kit.Set(gui, "lostLifesText", Kit.Txt("LostLifes", gui.transform));
            var tutor = Kit.Obj("TutorPanel", gui.transform, false);
            Kit.Txt("TutorHint", tutor.transform, "Use the lit instrument, swipe over the wound");
            Kit.Set(gui, "tutorPanel", tutor);
            Kit.Set(gui, "zoomInButton", Kit.Btn("Zoom", gui.transform, () => gui.Zoom(true)).gameObject);
            Kit.Set(gui, "zoomOutButton", Kit.Btn("UnZoom", gui.transform, () => gui.Zoom(false)).gameObject);
            Kit.Btn("Bonus", gui.transform, () => gui.UseBonus(0));

            var woundsPanel = Kit.Obj("WoundsPanel", gui.transform);
            var woundButtons = new List<Button>();
            foreach (WoundType w in Enum.GetValues(typeof(WoundType)))
            {
                // A foreach variable is fresh each pass, so each button keeps its own wound type.
                woundButtons.Add(Kit.Btn("Wound_" + w, woundsPanel.transform, () => gui.SelectWound((int)w)));
            }
            Kit.Set(gui, "woundsPanel", woundsPanel);
            Kit.Set(gui, "woundButtons", woundButtons.ToArray());

            var instrumentsPanel = Kit.Obj("InstrumentsPanel", gui.transform);
            var instrumentButtons = new Button[instruments.Count];
            var counts = new Text[instruments.Count];
            foreach (var info in instruments)
            {
                var button = Kit.Btn("Instrument_" + info.type, instrumentsPanel.transform, () => gui.ActivateInstrument((int)info.type));
                instrumentButtons[(int)info.type] = button;
                // Only instruments with a stock entry get a count text; the others leave null in
                // counts.
                if (items.items.Exists(x => x.name == info.type.ToString()))
                {
                    counts[(int)info.type] = Kit.Txt("Count_" + info.type, button.transform);
                }
            }
            Kit.Set(gui, "instrumentsPanel", instrumentsPanel);
            Kit.Set(gui, "instrumentButtons", instrumentButtons);
            Kit.Set(gui, "instrumentCounts", counts);

            var manager = new GameObject("GameManager").AddComponent<GameManager>();
            var popups = Kit.Obj("Popups").transform;
            manager.popupPause = Kit.Obj("PopupPause", popups, false);
            manager.popupWin = Kit.Obj("PopupWin", popups, false);
            manager.popupLose = Kit.Obj("PopupLose", popups, false);
            manager.popupShop = Kit.Obj("PopupShop", popups, false);
            manager.popupNoMoney = Kit.Obj("PopupNoMoney", popups, false);
            manager.popupTutor = Kit.Obj("PopupTutor", popups, false);
            var win = manager.popupWin.transform;
            manager.starsEnabled = new GameObject[3];
            manager.starsDisabled = new GameObject[3];
            // Each star slot gets an on and an off object under the win popup.
            for (int i = 0; i < 3; i++)
            {
                manager.starsEnabled[i] = Kit.Obj("StarOn_" + i, win);
                manager.starsDisabled[i] = Kit.Obj("StarOff_" + i, win);
            }
            manager.textScores = Kit.Txt("Scores", win);
            manager.PlusMoneyWin = Kit.Txt("PlusMoneyWin", win);
            manager.TimeWin = Kit.Txt("TimeWin", win);
            manager.StarCoin = 10;
            return null;
        }

        static void Collider(string name, Transform wound, float x, float radius, string tag)
        {
            // Placed x along the wound's local x axis, at y 0.
            var point = Kit.Obj(name, wound, x);
            point.tag = tag;
            point.AddComponent<SphereCollider>().radius = radius;
        }
    }
}
