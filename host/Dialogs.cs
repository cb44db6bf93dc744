/*
 * Builds the whole UI under a "UI" child of the given root and stores every dialog, counter and
 * button the game reads into the shared GObjects. Build calls the section builders (intro, outro,
 * shop, mystery boxes) in a fixed order. Parts.Button gives each new button the next cell of one
 * screen grid, so that order decides where every button sits. Shared pieces are made once and
 * passed down: the counter font goes to the HUD and outro counters, and the prefabs root holds the
 * energy element template. Switch clips toggle children by name, which ties those clips to the
 * names given to the objects.
 */
using UnityEngine;
using static Host.Parts;

namespace Host
{
    // Every dialog with its Animation, its fields and its buttons as children.
    static class Dialogs
    {
        /// <summary>
        /// Adding, removing or reordering any Button call here, or in the builders it calls, moves
        /// every later button to another grid cell, because cells are handed out in call order.
        /// </summary>
        public static void Build(Transform root, GObjects obj, Transform prefabs)
        {
            // Every dialog and the HUD are children of this one object, so the UI can be reached
            // or moved as a group.
            Transform ui = Obj("UI", root).transform;
            // One font instance is shared by the HUD counter and both outro counters; its digit
            // textures are created only once.
            CounterFont font = Font(root);

            // The HUD and the startup dialog are the only dialogs Build creates shown; all the
            // others start inactive.
            obj.dialogHUD = Dialog<DialogHUD>(ui, true);
            obj.dialogHUD.UseEscapeButton = false;
            // Both clips find their child by its name, so the text created below as "HiScoreText"
            // must keep exactly that name for these clips to toggle it.
            Switch(obj.dialogHUD.gameObject, "ShowHiScore", 0.3f, null, ("HiScoreText", Constant(1)));
            Switch(obj.dialogHUD.gameObject, "HideHiScore", 0.3f, null, ("HiScoreText", Constant(0)));
            // A four-digit counter, the default width, placed at the top centre of the HUD.
            obj.dialogHUD.counter = Counter(obj.dialogHUD.transform, "Counter", font, 0, 3.5f);
            obj.dialogHUD.BerriesText = Text("BerriesText", obj.dialogHUD.transform, "", 2.2f, 4.6f);
            obj.dialogHUD.FliesText = Text("FliesText", obj.dialogHUD.transform, "", 2.2f, 4.3f);
            obj.dialogHUD.HiScoreText = Text("HiScoreText", obj.dialogHUD.transform, "", 2.2f, 4.0f);
            EnergyBar energy = Add<EnergyBar>(Obj("EnergyBar", obj.dialogHUD.transform, -1, 3));
            // The element is built under the inactive prefabs root rather than under the HUD, so
            // it serves only as the template handed to the energy bar and never shows itself.
            EnergyElement element = Add<EnergyElement>(Sprite("EnergyElement", prefabs, "EnergyFull", 0, 0, 0.2f, 0.2f));
            element.MaterialFull = Art("EnergyFull");
            element.MaterialEmpty = Art("EnergyEmpty");
            energy.EnergyElementPrefab = element;
            obj.dialogHUD.energyBar = energy;

            obj.hud = Add<HUD>(Obj("HUD", ui));
            obj.hud.buttonPause = Button<ButtonPause>(obj.hud.transform);
            // The pause button starts hidden; its show and hide clips raise showOver and hideOver
            // when they end.
            obj.hud.buttonPause.gameObject.SetActive(false);
            Clips(obj.hud.buttonPause.gameObject, ("ShowPauseButton", 0.2f, "showOver"), ("HidePauseButton", 0.2f, "hideOver"));
            obj.hud.boosterPanel = Add<BoosterPanel>(Obj("BoosterPanel", obj.hud.transform));
            // These clips switch the "ButtonsGroup" child by name, and that group is created
            // hidden just below, so the boosters stay out of sight until ShowBoosters plays.
            Switch(obj.hud.boosterPanel.gameObject, "ShowBoosters", 0.2f, "showOver", ("ButtonsGroup", Constant(1)));
            Switch(obj.hud.boosterPanel.gameObject, "HideBoosters", 0.2f, "hideOver", ("ButtonsGroup", Constant(0)));
            obj.hud.boosterPanel.ButtonsGroup = Hidden("ButtonsGroup", obj.hud.boosterPanel.transform).transform;
            // Each booster's art names come from its name, for example "SpeedUp" gives
            // SpeedUpPresent and SpeedUpEmpty.
            Booster<ButtonBoosterLifeformSpeedBug>(obj.hud.boosterPanel.ButtonsGroup, "SpeedUp");
            Booster<ButtonBoosterLifeformMagnetBug>(obj.hud.boosterPanel.ButtonsGroup, "Magnet");
            Booster<ButtonBoosterLifeformShieldBug>(obj.hud.boosterPanel.ButtonsGroup, "Shield");
            Booster<ButtonBoosterLifeformSurpriseBug>(obj.hud.boosterPanel.ButtonsGroup, "Surprise");

            obj.dialogStartup = Dialog<DialogStartup>(ui, true);
            Text("Title", obj.dialogStartup.transform, "Startup", 0, 1);
            Button<DialogStartupContinue>(obj.dialogStartup.transform);

            Intro(ui, obj);

            obj.dialogReady = Dialog<DialogReady>(ui);
            obj.dialogReady.UseEscapeButton = false;
            // Placed at (-1, 0), the same spot GameScene uses for the bird's initial position.
            obj.dialogReady.BirdMockupPosition = Obj("BirdMockupPosition", obj.dialogReady.transform, -1, 0).transform;
            obj.dialogReady.ModeTagsGroup = Obj("ModeTagsGroup", obj.dialogReady.transform, 0, 2).transform;
            // All four mode tags sit at the same point in their group.
            obj.dialogReady.ModeTagEasy = Sprite("ModeTagEasy", obj.dialogReady.ModeTagsGroup, "ModeTagEasy");
            obj.dialogReady.ModeTagNormal = Sprite("ModeTagNormal", obj.dialogReady.ModeTagsGroup, "ModeTagNormal");
            obj.dialogReady.ModeTagHard = Sprite("ModeTagHard", obj.dialogReady.ModeTagsGroup, "ModeTagHard");
            obj.dialogReady.ModeTagMode4 = Sprite("ModeTagMode4", obj.dialogReady.ModeTagsGroup, "ModeTagMode4");
            obj.dialogReady.TagReborn = Sprite("TagReborn", obj.dialogReady.transform, "TagReborn", 0, 1.5f);

            obj.dialogPause = Dialog<DialogPause>(ui);
            obj.dialogPause.ResumeGroup = Obj("ResumeGroup", obj.dialogPause.transform).transform;
            // All four resume buttons share one type and differ only by name; only their
            // GameObjects are kept.
            obj.dialogPause.ButtonResumeEasy = Button<ButtonPauseResume>(obj.dialogPause.ResumeGroup, "ButtonResumeEasy").gameObject;
            obj.dialogPause.ButtonResumeNormal = Button<ButtonPauseResume>(obj.dialogPause.ResumeGroup, "ButtonResumeNormal").gameObject;
            obj.dialogPause.ButtonResumeHard = Button<ButtonPauseResume>(obj.dialogPause.ResumeGroup, "ButtonResumeHard").gameObject;
            obj.dialogPause.ButtonResumeMode4 = Button<ButtonPauseResume>(obj.dialogPause.ResumeGroup, "ButtonResumeMode4").gameObject;
            Button<ButtonPauseRestart>(obj.dialogPause.transform);
            Button<ButtonPauseHome>(obj.dialogPause.transform);

            Outro(ui, obj, font);

            obj.dialogGo = Dialog<DialogGo>(ui);
            Button<ButtonGo>(obj.dialogGo.transform);

            Shop(ui, obj);

            obj.dialogConfirmMode4Unlock = Dialog<DialogConfirmMode4Unlock>(ui);
            obj.dialogConfirmMode4Unlock.UseEscapeButton = false;
            Button<ButtonUnlockMode4>(obj.dialogConfirmMode4Unlock.transform);
            // The escape button is told which dialog it belongs to; MysteryBox does the same for
            // each box.
            Button<ButtonEscape>(obj.dialogConfirmMode4Unlock.transform).Dialog = obj.dialogConfirmMode4Unlock;
            obj.dialogMysteryBoxSmall = MysteryBox<DialogMysteryBox>(ui);
            obj.dialogMysteryBoxLarge = MysteryBox<DialogMysteryBoxLarge>(ui);

            obj.iPlayer = Add<IntroductionPlayer>(Obj("IntroductionPlayer", ui));
            // IntroductionPlayer gets an Animation added alongside it, and its GroupUI starts
            // hidden.
            Add<Animation>(obj.iPlayer.gameObject);
            obj.iPlayer.GroupUI = Hidden("GroupUI", obj.iPlayer.transform);
            Text("Hint", obj.iPlayer.GroupUI.transform, "Introduction", 0, -2.5f);
        }

        // Blank digit textures named after their digit; the empty one is "blank".
        public static CounterFont Font(Transform parent)
        {
            CounterFont font = Add<CounterFont>(Obj("CounterFont", parent));
            // Eleven slots: index d holds the texture for digit d (0 to 9), and index 10 holds the
            // empty "blank" one.
            font.Digits = new Texture2D[11];
            for (int d = 0; d < 10; d++) font.Digits[d] = new Texture2D(d.ToString());
            font.Digits[10] = new Texture2D("blank");
            return font;
        }

        public static Counter Counter(Transform parent, string name, CounterFont font, float x, float y, int digits = 4)
        {
            Counter counter = Add<Counter>(Obj(name, parent, x, y));
            counter.DigitsGroup = Obj("Digits", counter.transform).transform;
            counter.Digits = new CounterDigit[digits];
            for (int i = 0; i < digits; i++)
            {
                // Digits are centred on the counter and spaced 0.3 apart, the plane width. With 4
                // digits, index 0 sits at x 0.45, then 0.15, -0.15 and -0.45, so index 0 is the
                // rightmost.
                CounterDigit digit = Add<CounterDigit>(Obj("Digit" + i, counter.DigitsGroup, 0.15f * (digits - 1) - 0.3f * i, 0));
                digit.font = font;
                digit.DigitsGroup = Obj("Planes", digit.transform).transform;
                // Both planes start on the blank texture, 0.3 by 0.4 in size, under their own
                // "Planes" group.
                digit.Plane0 = Sprite("Plane0", digit.DigitsGroup, "blank", 0, 0, 0.3f, 0.4f).GetComponent<Renderer>();
                digit.Plane1 = Sprite("Plane1", digit.DigitsGroup, "blank", 0, 0, 0.3f, 0.4f).GetComponent<Renderer>();
                counter.Digits[i] = digit;
            }
            return counter;
        }

        static void Booster<T>(Transform group, string booster) where T : ButtonBooster
        {
            // A booster button keeps its present and empty materials, its own renderer and a
            // "Count" text set just below and to the right of its centre.
            T b = Button<T>(group);
            b.MaterialPresent = Art(booster + "Present");
            b.MaterialEmpty = Art(booster + "Empty");
            b.Sprite = b.GetComponent<Renderer>();
            b.Text = Text("Count", b.transform, "0", 0.4f, -0.4f);
        }

        static void Intro(Transform ui, GObjects obj)
        {
            DialogIntro intro = Dialog<DialogIntro>(ui);
            obj.dialogIntro = intro;
            intro.rotatorAds = Ads(intro.transform);
            intro.VersionTag = Text("VersionTag", intro.transform, "", 2.5f, -4.7f);
            // The version tag exists but starts inactive.
            intro.VersionTag.gameObject.SetActive(false);
            intro.UnlockSound = Sound("Unlock");
            // The intro's own side and the bonus table are shown one at a time; the bonuses button is on both.
            Transform side = Obj("IntroSide", intro.transform).transform;
            // Each clip sets both children at once, so exactly one of IntroSide and BonusTable is
            // active after either clip. BonusTable is created hidden, so the intro side shows
            // first.
            Switch(intro.gameObject, "SwitchToBonuses", 0.3f, null, ("IntroSide", Constant(0)), ("BonusTable", Constant(1)));
            Switch(intro.gameObject, "SwitchToIntro", 0.3f, null, ("IntroSide", Constant(1)), ("BonusTable", Constant(0)));
            Button<ButtonPlay>(side);
            Button<ButtonPlayEasy>(side);
            Button<ButtonPlayHard>(side);
            ButtonPlayMode4 mode4 = Button<ButtonPlayMode4>(side);
            // The lock overlay is a child of the mode-4 button, and its "Lock" sprite is named to
            // match the paths used by the three clips on ButtonLocked.
            intro.ButtonLocked = Obj("ButtonLocked", mode4.transform);
            Sprite("Lock", intro.ButtonLocked.transform, "Lock", 0, 0, 0.5f, 0.5f);
            Switch(intro.ButtonLocked, "Locked", 0.2f, null, ("Lock", Constant(1)));
            Switch(intro.ButtonLocked, "Unlocked", 0.2f, null, ("Lock", Constant(0)));
            // Fade goes from 1 at time 0 to 0 at time 1, matching this clip's length of 1, and
            // "unlockingOver" fires at its end.
            Switch(intro.ButtonLocked, "Unlocking", 1, "unlockingOver", ("Lock", Fade()));
            // Animation events go to components on the object that plays the clip, so the notifier
            // is added to ButtonLocked itself.
            Add<Play4ButtonAnimationEventNotifier>(intro.ButtonLocked);
            Button<ButtonShop>(side);
            // The bonuses button is parented to the intro itself, not to the side, so the switch
            // clips leave it visible in both states.
            intro.ButtonBonuses = Button<ButtonBonuses>(intro.transform).gameObject;
            Clips(intro.ButtonBonuses, ("Shake", 0.3f, null), ("Turn", 0.3f, null), ("Back", 0.3f, null));
            intro.ButtonBonusesGlow = Sprite("ButtonBonusesGlow", intro.ButtonBonuses.transform, "Glow");
            // The sound button keeps two state sprites, "StateOn" and "StateOff", as its children.
            obj.buttonSound = Button<ButtonSound>(side);
            obj.buttonSound.StateOn = Sprite("StateOn", obj.buttonSound.transform, "SoundOn");
            obj.buttonSound.StateOff = Sprite("StateOff", obj.buttonSound.transform, "SoundOff");
            Button<ButtonLeaderboards>(side);
            Button<ButtonRate>(side);
            Button<ButtonFacebook>(side);

            // The startup bonus table: berries on most items, a small and a large mystery box.
            Transform table = Hidden("BonusTable", intro.transform).transform;
            // One entry per startup bonus, seven in all. Slots 3 and 6 hold 0 because they are the
            // small and large mystery boxes rather than berries.
            int[] berries = { 1, 2, 3, 0, 4, 5, 0 };
            obj.startupBonuses = new StartupBonusItem[berries.Length];
            for (int i = 0; i < berries.Length; i++)
            {
                string name = "StartupBonus" + i;
                // Slot 3 gets the small mystery box type, slot 6 the large one, and every other
                // slot a plain StartupBonusItem; all of them are stored as StartupBonusItem.
                StartupBonusItem item = i == 3 ? Button<StartupBonusItemMysteryBoxSmall>(table, name)
                    : i == 6 ? Button<StartupBonusItemMysteryBoxLarge>(table, name) : Button<StartupBonusItem>(table, name);
                item.Berries = berries[i];
                // Every item starts on the locked art. It also keeps the locked, unlocked and
                // claimed materials, which are shared with every other item through the Art cache.
                item.Image = Sprite("Image", item.transform, "BonusLocked");
                item.MaterialLocked = Art("BonusLocked");
                item.MaterialUnlocked = Art("BonusUnlocked");
                item.MaterialClaimed = Art("BonusClaimed");
                obj.startupBonuses[i] = item;
            }
        }

        static Rotator Ads(Transform parent)
        {
            // A rotator at (0, -4) with two 3 by 0.5 ads on the same spot; the intro and the outro
            // each get their own.
            Rotator ads = Add<Rotator>(Obj("RotatorAds", parent, 0, -4));
            Sprite("Ad1", ads.transform, "Ad1", 0, 0, 3, 0.5f);
            Sprite("Ad2", ads.transform, "Ad2", 0, 0, 3, 0.5f);
            return ads;
        }

        /// <summary>
        /// A sprite whose object name and texture name are the same.
        /// </summary>
        static GameObject Tag(Transform parent, string name) { return Sprite(name, parent, name); }

        static void Outro(Transform ui, GObjects obj, CounterFont font)
        {
            DialogOutro outro = Dialog<DialogOutro>(ui);
            obj.dialogOutro = outro;
            outro.rotatorAds = Ads(outro.transform);
            // The current and previous counters sit at x -1 and 1.5, and the sign group sits
            // between them at 0.25 with its three comparison signs.
            outro.CounterCurrent = Counter(outro.transform, "CounterCurrent", font, -1, 1);
            outro.CounterPrevious = Counter(outro.transform, "CounterPrevious", font, 1.5f, 1);
            outro.SignsGroup = Obj("SignsGroup", outro.transform, 0.25f, 1).transform;
            outro.SignEqual = Tag(outro.SignsGroup, "SignEqual");
            outro.SignGreaterThan = Tag(outro.SignsGroup, "SignGreaterThan");
            outro.SignLessThan = Tag(outro.SignsGroup, "SignLessThan");
            outro.flightOverTag = Add<FlightOverTag>(Obj("FlightOverTag", outro.transform, 0, 0));
            outro.flightOverTag.FlightNumber = Text("FlightNumber", outro.flightOverTag.transform);
            // The flight tag keeps the renderers of both its label and its number text.
            outro.flightOverTag.Renderers = new Renderer[] {
                Sprite("FlightLabel", outro.flightOverTag.transform, "Flight").GetComponent<Renderer>(),
                outro.flightOverTag.FlightNumber.GetComponent<Renderer>() };
            outro.ModeTagsGroup = Obj("ModeTagsGroup", outro.transform, 0, 2).transform;
            outro.ModeTagEasy = Tag(outro.ModeTagsGroup, "ModeTagEasy");
            outro.ModeTagNormal = Tag(outro.ModeTagsGroup, "ModeTagNormal");
            outro.ModeTagHard = Tag(outro.ModeTagsGroup, "ModeTagHard");
            outro.ModeTagMode4 = Tag(outro.ModeTagsGroup, "ModeTagMode4");
            outro.HiScore = Sprite("HiScore", outro.transform, "HiScore", 0, 1.8f);
            // The high-score sprite starts hidden and has show, one-second idle and hide clips.
            outro.HiScore.SetActive(false);
            Clips(outro.HiScore, ("HiScoreShow", 0.3f, null), ("HiScoreIdle", 1, null), ("HiScoreHide", 0.3f, null));
            // The three rebirth variants share one group.
            outro.ButtonRebirthGroup = Obj("ButtonRebirthGroup", outro.transform).transform;
            outro.ButtonRebirth = Button<ButtonRebirth>(outro.ButtonRebirthGroup).gameObject;
            outro.ButtonRebirth2 = Button<ButtonRebirth2>(outro.ButtonRebirthGroup).gameObject;
            outro.ButtonRebirthNoBerries = Button<ButtonRebirthNoBerries>(outro.ButtonRebirthGroup).gameObject;
            Button<ButtonRestart>(outro.transform);
            Button<ButtonHome>(outro.transform);
        }

        static void Shop(Transform ui, GObjects obj)
        {
            obj.dialogShopCommon = Dialog<DialogShopCommon>(ui);
            obj.dialogShopCommon.UseEscapeButton = false;
            // The shared shop header has the escape button turned off, and its berries counter can
            // flash.
            obj.dialogShopCommon.BerriesCounter = FlashText("BerriesCounter", obj.dialogShopCommon.transform, "", 2, 4.4f);

            obj.dialogShopIndex = Dialog<DialogShopIndex>(ui);
            obj.dialogShopIndex.FliesCounter = Text("FliesCounter", obj.dialogShopIndex.transform, "", 2, 4.1f);
            Button<ButtonBoosters>(obj.dialogShopIndex.transform);
            Button<ButtonFlies>(obj.dialogShopIndex.transform);
            Button<ButtonBerries>(obj.dialogShopIndex.transform);
            Button<ButtonShopReturn>(obj.dialogShopIndex.transform);

            DialogShopBoosters boosters = Dialog<DialogShopBoosters>(ui);
            obj.dialogShopBoosters = boosters;
            boosters.BoosterTitle = Text("BoosterTitle", boosters.transform, "", 0, 1);
            boosters.BoosterPrice = Text("BoosterPrice", boosters.transform, "", 0, 0.6f);
            // The selector order is SpeedUp, Magnet, Shield, Surprise, the same order used by the
            // HUD boosters.
            boosters.boosters = new ButtonBoosterSelector[] {
                Selector<ButtonBoosterSelectorSpeedUp>(boosters.transform), Selector<ButtonBoosterSelectorMagnet>(boosters.transform),
                Selector<ButtonBoosterSelectorShield>(boosters.transform), Selector<ButtonBoosterSelectorSurprise>(boosters.transform) };
            Button<ButtonBuyBoosters>(boosters.transform);
            Button<ButtonBoostersBack>(boosters.transform);

            obj.dialogShopNoBerries = Dialog<DialogShopNoBerries>(ui);
            // The boosters dialog keeps its own link to the no-berries dialog, besides the one
            // stored in GObjects.
            boosters.dialogNoBerries = obj.dialogShopNoBerries;
            Text("Title", obj.dialogShopNoBerries.transform, "Not enough berries", 0, 1);
            Button<ButtonBuyBerries>(obj.dialogShopNoBerries.transform);
            Button<ButtonNoBerriesBack>(obj.dialogShopNoBerries.transform);

            obj.dialogShopFlies = Dialog<DialogShopFlies>(ui);
            obj.dialogShopFlies.FliesCounter = Text("FliesCounter", obj.dialogShopFlies.transform, "", 0, 1);
            Button<ButtonConvertFlies>(obj.dialogShopFlies.transform);
            obj.dialogShopFlies.ConvertButtonText = Text("ConvertButtonText", obj.dialogShopFlies.transform, "", 0, 0.6f);
            Button<ButtonFliesBack>(obj.dialogShopFlies.transform);

            obj.dialogShopInitializeBerries = Dialog<DialogShopInitialize>(ui);
            Text("Title", obj.dialogShopInitializeBerries.transform, "Connecting to the store", 0, 1);
            Button<ButtonInitializeBack>(obj.dialogShopInitializeBerries.transform);

            obj.dialogShopBerries = Dialog<DialogShopBerries>(ui);
            // Four product buttons, each with a price tag below it, kept in package order 1 to 4.
            obj.dialogShopBerries.ProductButtons = new ButtonProduct[] {
                Pack<ButtonBuyBerriesPackage1>(obj.dialogShopBerries.transform), Pack<ButtonBuyBerriesPackage2>(obj.dialogShopBerries.transform),
                Pack<ButtonBuyBerriesPackage3>(obj.dialogShopBerries.transform), Pack<ButtonBuyBerriesPackage4>(obj.dialogShopBerries.transform) };
            Button<ButtonBerriesBack>(obj.dialogShopBerries.transform);

            obj.dialogShopBerriesError = Dialog<DialogShopBerriesError>(ui);
            Text("Title", obj.dialogShopBerriesError.transform, "The store is not available", 0, 1);

            obj.dialogShopFreeBerries = Dialog<DialogShopFreeBerries>(ui);
            Button<ButtonGetFreeBerries>(obj.dialogShopFreeBerries.transform);
            obj.dialogShopFreeFlies = Dialog<DialogShopFreeFlies>(ui);
            Button<ButtonGetFreeFlies>(obj.dialogShopFreeFlies.transform);
        }

        static ButtonBoosterSelector Selector<T>(Transform parent) where T : ButtonBoosterSelector
        {
            // Each selector gets an active-frame sprite and a flashing count text that starts at
            // "0".
            T s = Button<T>(parent);
            s.FrameActive = Sprite("FrameActive", s.transform, "Frame");
            s.TextCount = FlashText("TextCount", s.transform, "0", 0.4f, -0.4f);
            return s;
        }

        static ButtonProduct Pack<T>(Transform parent) where T : ButtonProduct
        {
            T p = Button<T>(parent);
            p.PriceTag = Text("PriceTag", p.transform, "", 0, -0.5f);
            return p;
        }

        static T MysteryBox<T>(Transform ui) where T : DialogMysteryBox
        {
            // Used for both the small and the large box; each call builds its own set of five
            // bonus items and its own escape button bound to that box.
            T box = Dialog<T>(ui);
            box.UseEscapeButton = false;
            box.BerriesAmount = Text("BerriesAmount", box.transform, "", 0, 1.5f);
            // The items are spaced one unit apart, from x -2 (berries) to 2 (surprise), all at y
            // 0.5.
            box.BonusItems = new MysteryBoxBonusItem[] {
                BoxItem<MysteryBoxBonusItemBerry>(box.transform, "Berries", -2), BoxItem<MysteryBoxBonusSpeedUp>(box.transform, "SpeedUp", -1),
                BoxItem<MysteryBoxBonusMagnet>(box.transform, "Magnet", 0), BoxItem<MysteryBoxBonusShield>(box.transform, "Shield", 1),
                BoxItem<MysteryBoxBonusSurprise>(box.transform, "Surprise", 2) };
            Button<ButtonEscape>(box.transform).Dialog = box;
            return box;
        }

        static MysteryBoxBonusItem BoxItem<T>(Transform box, string name, float x) where T : MysteryBoxBonusItem
        {
            T item = Add<T>(Obj("MysteryBox" + name, box, x, 0.5f));
            // The sprite goes on the item object itself, with a texture named like the object, for
            // example "MysteryBoxMagnet".
            Renderer image = Sprite(item.gameObject, "MysteryBox" + name, 0.5f, 0.5f);
            item.TextAmount = Text("Amount", item.transform, "0", 0, -1);
            item.ImageColor = Add<AnimateColor>(item.gameObject);
            // The color animator gets no groups and exactly one renderer, the item's own image.
            item.ImageColor.Groups = new Transform[0];
            item.ImageColor.Objects = new Renderer[] { image };
            return item;
        }
    }
}
