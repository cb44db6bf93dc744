/*
 * Builds the game's template objects under a transform the caller passes. Each builder makes a
 * GameObject, adds the behaviour that drives it, and fills that behaviour's public fields with
 * child sprites, colliders, animation clips and tuning numbers. The shared steps sit in helpers:
 * Element sets a speed group and bounds, and the generic Column, Bonus and Lifeform builders lay
 * out what their variants have in common. Bendy, Digits, Berry, Crown and the lifeform type checks
 * then add each variant's extras. Some builders also make a second template beside the first, such
 * as the wave, the exhaust element or the digit tag, and store it in one of the first's fields.
 */
using UnityEngine;
using static Host.Parts;

namespace Host
{
    // The prefabs, kept under an inactive root: the birds, the columns, bonuses, lifeforms and effects.
    static class Prefabs
    {
        public static Flappy Bird(Transform root, string name, string art)
        {
            // The Flappy behaviour sits on the named root, while the rigidbody, its collider and
            // every visible part go on the child Body, so physics moves Body and all its children
            // together.
            Flappy f = Add<Flappy>(Obj(name, root));
            GameObject body = Obj("Body", f.transform);
            f.Body = Add<Rigidbody2D>(body);
            f.Body.gravityScale = 5;
            f.ForceV = 6;
            Box(body, 0.5f, 0.5f, "BirdBody");
            // The notifier on the Body child is given a back reference to the Flappy on the root.
            Add<FlappyCollisionNotifier>(body).flappy = f;
            f.BodySprite = Sprite("BodySprite", body.transform, art, 0, 0, 0.5f, 0.5f);
            f.EyeBall = Sprite("EyeBall", body.transform, "EyeBall", 0.1f, 0.1f, 0.1f, 0.1f);
            Clips(f.EyeBall, ("Hit", 0.2f, null), ("Blink", 0.2f, null), ("Stunned", 0.5f, null));
            Box(Obj("PassContact", body.transform), 0.2f, 0.2f, "ObstaclePassContact", true);
            GameObject crown = Hidden("Crown", body.transform, 0, 0.3f);
            Sprite(crown, "Crown", 0.3f, 0.2f);
            f.extensionCrown = Add<ExtensionCrown>(crown);
            f.extensionCrown.flappy = f;
            // An empty array rather than null, so a loop over the feathers runs zero times.
            f.Feathers = new Rigidbody2D[0];
            // Three rings named ShieldRing1 to ShieldRing3, each 0.1 larger than the last: index 0
            // gives 0.7 by 0.7, and index 2 gives 0.9 by 0.9.
            f.ShieldRings = new Transform[3];
            for (int i = 0; i < 3; i++)
            {
                GameObject ring = Hidden("ShieldRing" + (i + 1), body.transform);
                Sprite(ring, "ShieldRing" + (i + 1), 0.7f + 0.1f * i, 0.7f + 0.1f * i);
                f.ShieldRings[i] = ring.transform;
            }
            f.ShieldAnimation = Clips(Obj("Shield", body.transform), ("ShieldHit", 0.3f, null));
            AttractionField field = Add<AttractionField>(Obj("AttractionField", body.transform));
            // The wave template is made under root, beside the other templates, not under the
            // field; WaveGroup is the field's own transform.
            field.WavePrefab = Sprite("Wave", root, "Wave");
            field.WaveGroup = field.transform;
            field.WaveCapacity = 4;
            field.Duration = 1;
            field.WaveLifetimeAlpha = Fade();
            f.attractionField = field;
            f.AttractiveColor = new Color(0.3f, 1, 0.3f);
            f.RepellingColor = new Color(1, 0.3f, 0.3f);
            f.FieldScaleNear = 1;
            f.FieldScaleFar = 3;
            return f;
        }

        public static FlappyMockup Mockup(Transform root, string name, string art)
        {
            FlappyMockup m = Add<FlappyMockup>(Obj(name, root));
            m.Body = Sprite("Body", m.transform, art, 0, 0, 0.5f, 0.5f).transform;
            return m;
        }

        public static FlappyDisappear Disappear(Transform root, string name, string art)
        {
            FlappyDisappear d = Add<FlappyDisappear>(Obj(name, root));
            d.Body = Sprite("Body", d.transform, art, 0, 0, 0.5f, 0.5f).transform;
            d.DisappearAnimation = Clips(d.gameObject, ("Disappear", 0.5f, null));
            return d;
        }

        /// <summary>
        /// Bounds are centred on the object's origin with zero depth: a column gets a 1 by 10 box,
        /// and a bonus or lifeform gets 0.4 by 0.4.
        /// </summary>
        static void Element(WorldElement e, World.SpeedGroup group, float w, float h)
        {
            e.SpeedGroup = group;
            e.bounds = new Bounds(Vector3.zero, new Vector3(w, h, 0));
        }

        // A column: its two halves (obstacles), the pass gate (the trigger on the column at its right
        // edge) and the bonus position in the middle of the gap.
        public static T Column<T, H>(Transform root, string name) where T : Column where H : ColumnHalf
        {
            GameObject g = Obj(name, root);
            T c = Add<T>(g);
            Element(c, World.SpeedGroup.Obstacles, 1, 10);
            // The gate is 0.1 wide and 20 tall; moving its centre 0.5 to the right puts it on the
            // right edge of the 1-wide bounds that Element set just above.
            BoxCollider2D gate = Box(g, 0.1f, 20, null, true);
            gate.center = new Vector2(0.5f, 0);
            // The top half is placed at y 4 and the bottom half at y -4, both of the column's H
            // type.
            c.Top = Half<H>(g.transform, "Top", 4);
            c.Bottom = Half<H>(g.transform, "Bottom", -4);
            c.BonusPosition = Obj("BonusPosition", g.transform).transform;
            return c;
        }

        static H Half<H>(Transform column, string name, float y) where H : ColumnHalf
        {
            // The art name is Column plus the half's name, so ColumnTop or ColumnBottom, and the 1
            // by 1 box goes on the same object as the sprite.
            GameObject g = Sprite(name, column, "Column" + name, 0, y, 1, 8);
            Box(g, 1, 1, "Obstacle");
            H h = Add<H>(g);
            // Only a ColumnDigitsHalf gets a Digits text; other half types come back with just
            // their sprite and box.
            if (h is ColumnDigitsHalf d)
            {
                // Math.Sign(y) points the offset toward the middle: the top half at y 4 gets
                // -0.45, and the bottom half at y -4 gets 0.45.
                d.Digits = Text("Digits", g.transform, "", 0, -0.45f * System.Math.Sign(y));
                d.Digits.transform.localScale = new Vector3(0.3f, 0.04f, 1);
            }
            return h;
        }

        public static ColumnBendy Bendy(Transform root)
        {
            ColumnBendy c = Column<ColumnBendy, ColumnHalf>(root, "ColumnBendy");
            c.AnimationsTop = Clips(c.Top.gameObject, ("Bend1", 1, null), ("Bend2", 1, null));
            c.AnimationsBot = Clips(c.Bottom.gameObject, ("Bend1", 1, null), ("Bend2", 1, null));
            return c;
        }

        public static ColumnDigits Digits(Transform root)
        {
            ColumnDigits c = Column<ColumnDigits, ColumnDigitsHalf>(root, "ColumnDigits");
            // These casts hold because Column was called with ColumnDigitsHalf as H, so both
            // halves are of that type.
            c.TopDigits = (ColumnDigitsHalf)c.Top;
            c.BottomDigits = (ColumnDigitsHalf)c.Bottom;
            return c;
        }

        /// <summary>
        /// Two float clips of different lengths, 1 and 1.3.
        /// </summary>
        static Animation Float(GameObject g) { return Clips(g, ("Float1", 1, null), ("Float2", 1.3f, null)); }

        static T Bonus<T>(Transform root, string name, Proto consumeFx) where T : Bonus
        {
            GameObject g = Obj(name, root);
            T b = Add<T>(g);
            Element(b, World.SpeedGroup.Obstacles, 0.4f, 0.4f);
            // The box goes on the Body sprite child, not on the bonus root, and the bonus name
            // doubles as the art name.
            Box(Sprite("Body", g.transform, name, 0, 0, 0.4f, 0.4f), 1, 1, "Bonus", true);
            // consumeFx must not be null, because its gameObject is read here.
            b.ConsumeFx = consumeFx.gameObject;
            // The sound name is the bonus name with Consumed appended, so Berry gives
            // BerryConsumed and CrownBonus gives CrownBonusConsumed.
            b.SoundFx = Sound(name + "Consumed");
            return b;
        }

        public static BerryRaspberry Berry(Transform root, Proto consumeFx)
        {
            BerryRaspberry b = Bonus<BerryRaspberry>(root, "Berry", consumeFx);
            // This depends on Bonus naming its sprite child Body; if that name changes, FindChild
            // finds nothing and this line fails.
            b.Body = b.transform.FindChild("Body").gameObject;
            b.Animations = new Animation[] { Float(b.gameObject) };
            b.Materials = new Material[] { Art("Raspberry1"), Art("Raspberry2") };
            return b;
        }

        public static Crown Crown(Transform root, Proto consumeFx) { return Bonus<Crown>(root, "CrownBonus", consumeFx); }

        public static T Lifeform<T>(Transform root, string name) where T : Lifeform
        {
            GameObject g = Obj(name, root);
            T l = Add<T>(g);
            Element(l, World.SpeedGroup.Obstacles, 0.4f, 0.4f);
            l.Body = Sprite("Body", g.transform, name, 0, 0, 0.4f, 0.4f);
            Box(l.Body, 1, 1, "Lifeform", true);
            Add<LifeformCollisionNotifier>(l.Body).lifeform = l;
            // Float runs for every lifeform, so its clips are added even to types that keep no
            // reference to them; the checks below hand the same Animation to the five listed
            // types.
            Animation floating = Float(g);
            if (l is LifeformFly fly) fly.FloatAnimation = floating;
            if (l is LifeformMagnetBug magnet) magnet.FloatAnimation = floating;
            if (l is LifeformShieldBug shield) shield.FloatAnimation = floating;
            if (l is LifeformSurpriseBug surprise) surprise.FloatAnimation = floating;
            if (l is LifeformSpeedBug speed)
            {
                speed.FloatAnimation = floating;
                // The exhaust point sits 0.25 to the right of the bug's centre.
                speed.ExhaustTransform = Obj("Exhaust", g.transform, 0.25f, 0).transform;
                speed.ExhaustGenerationInterval = 0.1f;
                // The exhaust template is made under root, outside the bug, and uses the Static
                // speed group instead of Obstacles; the bug keeps only its GameObject.
                SpeedBugExhaustElement exhaust = Add<SpeedBugExhaustElement>(Obj("ExhaustElement", root));
                Element(exhaust, World.SpeedGroup.Static, 0.1f, 0.1f);
                exhaust.Body = Sprite("Body", exhaust.transform, "Exhaust", 0, 0, 0.1f, 0.1f);
                exhaust.AlphaCurve = Fade();
                exhaust.ScaleCurve = Fade();
                exhaust.LifetimeDuration = 0.5f;
                speed.ExhaustElementPrefab = exhaust.gameObject;
            }
            return l;
        }

        // An effect that removes itself when its clip is over.
        public static FlyFx Fx(Transform root, string name)
        {
            FlyFx fx = Add<FlyFx>(Obj(name, root));
            Element(fx, World.SpeedGroup.Static, 0.5f, 0.5f);
            fx.MainAnim = Clips(fx.gameObject, ("Burst", 0.3f, null));
            fx.Glow = Sprite("Glow", fx.transform, name);
            return fx;
        }

        public static Column10Fx Column10(Transform root)
        {
            Column10Fx fx = Add<Column10Fx>(Obj("Column10Fx", root));
            Element(fx, World.SpeedGroup.Obstacles, 1, 1);
            fx.SectionsGroup = Obj("Sections", fx.transform).transform;
            // Four ring sprites, Section0 to Section3, all at the group's origin.
            for (int i = 0; i < 4; i++) Sprite("Section" + i, fx.SectionsGroup, "Ring", 0, 0);
            Clips(fx.gameObject, ("Column10Fx", 1, null));
            fx.Colors = new Color[] { new Color(1, 0.8f, 0.2f), new Color(0.4f, 0.8f, 1) };
            fx.DropTime = 0.3f;
            fx.TagsPerDrop = 4;

            // The digit tag is a second template made beside this effect under root, with its own
            // Rigidbody2D and a 0.3 box; the effect keeps it as DigitTagPrefab.
            DigitTag tag = Add<DigitTag>(Obj("DigitTag", root));
            Element(tag, World.SpeedGroup.Static, 0.3f, 0.3f);
            Add<Rigidbody2D>(tag.gameObject);
            Box(tag.gameObject, 0.3f, 0.3f);
            tag.Body = Obj("Body", tag.transform).transform;
            tag.Digits = new GameObject[10];
            // The digit sprites are made under root, not under the tag, and stored by index, so
            // Digits[d] holds the art named Digit plus d, from Digit0 to Digit9.
            for (int d = 0; d < 10; d++) tag.Digits[d] = Sprite("Digit" + d, root, "Digit" + d, 0, 0, 0.15f, 0.2f);
            fx.DigitTagPrefab = tag;
            return fx;
        }

        public static CacheGroup Cache(Transform parent, string name, Proto element, int capacity)
        {
            // The cache is made under parent rather than a template root; only the element and the
            // capacity are set here.
            CacheGroup c = Add<CacheGroup>(Obj(name, parent));
            c.Element = element;
            c.Capacity = capacity;
            return c;
        }
    }
}
