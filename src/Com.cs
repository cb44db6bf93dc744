/*
 * Groups stateless static helpers by topic in nested classes: frame-timer countdown, clamped
 * normalization, random chances, easing curves, 2D rotation and angles, hierarchy and animation
 * control, color unpacking, texture settings, and string encoding and checksums. Only rand.reseed
 * touches shared state, the global Unity random generator.
 */
using UnityEngine;
using System;
using System.Text;

// COMmonly Used Code
public class com
{
    public class time
    {
        // builtin Time.deltaTime have precise float.
        public static void dec(ref float currentTime)
        {
            // The countdown stops at exactly 0, so callers can test for expiry with == 0, as
            // Flappy does for its hit invincibility.
            currentTime -= Time.deltaTime;
            if (currentTime < 0)
                currentTime = 0;
        }
    }

    public class math
    {
        public static float normalizeInRange(float val, float low, float high)
        {
            if (val < low)
                val = low;
            else if (val > high)
                val = high;
            // The value is clamped first, so the result stays in 0..1: val 15, low 10 and high 20
            // give (15 - 10) / 10 = 0.5.
            float rangeSize = high - low;
            float normalized = (val - low) / rangeSize;
            return normalized;
        }
    }

    public class rand
    {
        public static void reseed()
        {
            // The seed is the product of the current minute, second and millisecond.
            UnityEngine.Random.seed = DateTime.Now.Minute * DateTime.Now.Second * DateTime.Now.Millisecond;
        }

        public static bool occurs(int probability)
        {
            // Integer Range excludes its upper bound, so there are probability + 1 equal outcomes.
            // For example, 3 gives a 1 in 4 chance.
            int val = UnityEngine.Random.Range(0, probability+1); // 1/2 for 1 pr 2
            return val == 0;
        }

        public static bool occursPercent(int percent)
        {
            // val lies in 0..99, so percent 30 succeeds for 30 of the 100 values; 0 never succeeds
            // and 100 always does.
            int val = UnityEngine.Random.Range(0, 100);
            return val < percent;
        }
    }

    public class interpolation
    {
        public delegate float type(float t, float b, float c, float d);

        //    t = current time
        //    b = start value
        //    c = change in value
        //    d = duration

        public static float linear(float t, float b, float c, float d) { return (c * t / d + b); }

        // quadratic t^2
        public static float quadraticI(float t, float b, float c, float d) { t /= d; return c * t * t + b; }
        /// <summary>
        /// t is first turned into a fraction of the duration, so t = d returns b + c.
        /// </summary>
        public static float quadraticO(float t, float b, float c, float d) { t /= d; return -c * t * (t - 2) + b; }
        /// <summary>
        /// Halving d lets t &lt; 1 select the first half of the curve. At the midpoint,
        /// quadraticIO(1, 0, 10, 2) takes the second branch, t becomes 0, and it returns 5, which
        /// is b + c / 2.
        /// </summary>
        public static float quadraticIO(float t, float b, float c, float d) { t /= d / 2; if (t < 1) return c / 2 * t * t + b; t--; return -c / 2 * (t * (t - 2) - 1) + b; }

        // cubic t^3
        public static float cubicI(float t, float b, float c, float d) { t /= d; return c * t * t * t + b; }
        /// <summary>
        /// Shifting t to t - 1 runs the cubic backward from the end: t = 0 gives c × 0 + b = b, and
        /// t = d gives b + c.
        /// </summary>
        public static float cubicO(float t, float b, float c, float d) { t /= d; t--; return c * (t * t * t + 1) + b; }
        public static float cubicIO(float t, float b, float c, float d) { t /= d / 2; if (t < 1) return c / 2 * t * t * t + b; t -= 2; return c / 2 * (t * t * t + 2) + b; }

        // quartic t^4
        public static float quarticI(float t, float b, float c, float d) { t /= d; return c * t * t * t * t + b; }
        public static float quarticO(float t, float b, float c, float d) { t /= d; t--; return -c * (t * t * t * t - 1) + b; }
        public static float quarticIO(float t, float b, float c, float d) { t /= d / 2; if (t < 1) return c / 2 * t * t * t * t + b; t -= 2; return -c / 2 * (t * t * t * t - 2) + b; }

        // quintic t^5
        public static float quinticI(float t, float b, float c, float d) { t /= d; return c * t * t * t * t * t + b; }
        public static float quinticO(float t, float b, float c, float d) { t /= d; t--; return c * (t * t * t * t * t + 1) + b; }
        public static float quinticIO(float t, float b, float c, float d) { t /= d / 2; if (t < 1) return c / 2 * t * t * t * t * t + b; t -= 2; return c / 2 * (t * t * t * t * t + 2) + b; }

        // sinusoidal wave
        public static float sinI(float t, float b, float c, float d) { return -c * Mathf.Cos(t / d * (Mathf.PI / 2)) + c + b; }
        public static float sinO(float t, float b, float c, float d) { return c * Mathf.Sin(t / d * (Mathf.PI / 2)) + b; }
        public static float sinIO(float t, float b, float c, float d) { return -c / 2 * (Mathf.Cos(Mathf.PI * t / d) - 1) + b; }

        // exponential t^n
        public static float expI(float t, float b, float c, float d) { return c * Mathf.Pow(2, 10 * (t / d - 1)) + b; }
        /// <summary>
        /// The result approaches b + c as t nears d but does not reach it exactly.
        /// </summary>
        public static float expO(float t, float b, float c, float d) { return c * (-Mathf.Pow(2, -10 * t / d) + 1) + b; }
        public static float expIO(float t, float b, float c, float d) { t /= d / 2; if (t < 1) return c / 2 * Mathf.Pow(2, 10 * (t - 1)) + b; t--; return c / 2 * (-Mathf.Pow(2, -10 * t) + 2) + b; }

        // circular sqrt(1-t^2)
        public static float circI(float t, float b, float c, float d) { t /= d; return -c * (Mathf.Sqrt(1 - t * t) - 1) + b; }
        public static float circO(float t, float b, float c, float d) { t /= d; t--; return c * Mathf.Sqrt(1 - t * t) + b; }
        public static float circIO(float t, float b, float c, float d) { t /= d / 2; if (t < 1) return -c / 2 * (Mathf.Sqrt(1 - t * t) - 1) + b; t -= 2; return c / 2 * (Mathf.Sqrt(1 - t * t) + 1) + b; }
    }

    public class xform
    {
        /// <summary>
        /// The angle is in radians, as Mathf.Sin expects. The point is rotated counter-clockwise
        /// about center: pt (2,1) about (1,1) by π/2 gives (1,2).
        /// </summary>
        public static Vector2 rotatePoint(Vector2 pt, Vector2 center, float angle)
        {
            float s = Mathf.Sin(angle);
            float c = Mathf.Cos(angle);
            // Moving to the center's frame first makes the standard origin rotation turn the point
            // about center.
            pt.x -= center.x;
            pt.y -= center.y;
            Vector2 result = new Vector2(pt.x * c - pt.y * s, pt.x * s + pt.y * c);
            return new Vector2(result.x + center.x, result.y + center.y);
        }

        public static float vectorAngle(Vector2 v)
        {
            // http://answers.unity3d.com/questions/10483/is-there-any-way-to-measure-the-doubled-angle-betw.html
            float angle = Vector2.Angle(new Vector2(1, 0), v);
            // Vector2.Angle gives an unsigned 0..180 angle, so vectors below the x axis are
            // mirrored into 180..360: (0,-1) gives 360 - 90 = 270.
            if (v.y < 0)
                angle = 360 - angle;
            return angle;
        }
    }

    public class hierarchy
    {
        public static void activateChildren(Transform t, bool active)
        {
            // Only direct children are affected, not deeper descendants and not t itself.
            for (int c = 0; c < t.childCount; c++)
                t.GetChild(c).gameObject.SetActive(active);
        }

        public static void activateChildExclusive(Transform t, int childIndex)
        {
            for (int c = 0; c < t.childCount; c++)
                t.GetChild(c).gameObject.SetActive(false);
            // childIndex must be a valid child index for GetChild; all other children stay
            // inactive.
            t.GetChild(childIndex).gameObject.SetActive(true);
        }

        public static void deleteChildren(Transform t)
        {
            // Iterating backward keeps the indices valid when DestroyImmediate removes children at
            // once, and works the same with the deferred Destroy.
            for (int c = t.childCount - 1; c >= 0; c--)
                GameObject.Destroy(t.GetChild(c).gameObject);
        }

        public static void deleteChildrenImmediate(Transform t)
        {
            for (int c = t.childCount - 1; c >= 0; c--)
                GameObject.DestroyImmediate(t.GetChild(c).gameObject);
        }
    }

    public class animation
    {
        public static void stop(Animation a)
        {
            // Rewinding, playing and sampling applies the pose at time 0 before stopping, so the
            // object is left in its first frame rather than where playback stopped.
            a.Rewind();
            a.Play();
            a.Sample();
            a.Stop();
        }

        // Play another animation, perhaps of different length so that they get unsynchronized eventually.
        // Yeah, its not guaranteed, but it looks pretty un-similiar (at least when animation look pretty similiar).
        public static void randomizeTimes(Animation anim)
        {
            foreach (AnimationState state in anim)
                state.normalizedTime = UnityEngine.Random.Range(0.0f, 1.0f);
        }

        public static int count(Animation anim)
        {
            // The states are counted by enumeration, in the same order that playRandom and play
            // use to pick one by index.
            int i = 0;
            foreach (AnimationState state in anim)
                i++;
            return i;
        }

        public static void playRandom(Animation anim)
        {
            int cnt = count(anim);
            if (cnt <= 0)
                return;
            // The integer Range upper bound is exclusive, so each of the cnt states is equally
            // likely.
            int rand = UnityEngine.Random.Range(0, cnt);

            int i = 0;
            foreach (AnimationState state in anim)
            {
                if (i == rand)
                {
                    anim.Play(state.name);
                    break;
                }
                i++;
            }
        }

        public static void play(Animation anim, int index)
        {
            int i = 0;
            // An index past the last state matches nothing, so nothing plays.
            foreach (AnimationState state in anim)
            {
                if (i == index)
                {
                    anim.Play(state.name);
                    break;
                }
                i++;
            }
        }
    }

    public class col
    {
        // Strictly convert int (rgba) to Unity's Color32.
        // (uint Color32 = (r<<24) | (g<<16) | (b<<8) | a)
        public static Color32 Color32FromInt(int val)
        {
            Color32 result;
            // Masking each shifted byte with 0xFF removes the sign bits that an arithmetic shift
            // copies in for values with the top bit set. 0xFF0000FF (negative as an int) still
            // gives r 255, g 0, b 0, a 255.
            result.r = (byte)((val >> 24) & 0xFF);
            result.g = (byte)((val >> 16) & 0xFF);
            result.b = (byte)((val >> 8) & 0xFF);
            result.a = (byte)((val) & 0xFF);
            return result;
        }
    }

    public class surf
    {
        public static void setAlpha(Material material, float alpha)
        {
            material.color = new Color(material.color.r, material.color.g, material.color.b, alpha);
        }

        public static Texture getTexture(Transform t, string textureProperty="_MainTex")
        {
            // sharedMaterial is read so that looking up the texture does not create a per-renderer
            // material copy.
            if (t.renderer && t.renderer.sharedMaterial)
                return t.renderer.sharedMaterial.GetTexture(textureProperty);
            else
                return null;
        }

        public static int setMipMapBias(Transform t, float bias, bool recursivelyInChildren=true)
        {
            int affected = 0;

            // Only descendants of t are changed, never t itself. A texture shared by several
            // children is set again and counted once for each child.
            for (int c = 0; c < t.childCount; ++c)
            {
                Transform child = t.GetChild(c);
                Texture tex = getTexture(child, "_MainTex");
                if (tex)
                {
                    tex.mipMapBias = bias;
                    affected++;
                }
                if (recursivelyInChildren)
                    affected += setMipMapBias(child, bias, true);
            }

            return affected;
        }
    }

    public class crypto
    {
        /// <summary>
        /// The text is first converted to UTF-8 bytes, so decodeStringBase64 gives back the same
        /// string.
        /// </summary>
        public static string encodeStringBase64(string plainText)
        {
            var plainTextBytes = System.Text.Encoding.UTF8.GetBytes(plainText);
            return System.Convert.ToBase64String(plainTextBytes);
        }

        public static string decodeStringBase64(string base64EncodedData)
        {
            // Input that is not valid Base64 throws FormatException from Convert.
            var base64EncodedBytes = System.Convert.FromBase64String(base64EncodedData);
            return System.Text.Encoding.UTF8.GetString(base64EncodedBytes);
        }

        // http://stackoverflow.com/a/1958564/2047125
        public static uint generateAdler32Checksum(string str)
        {
            // Adler-32: a starts at 1 and b at 0, both kept modulo 65521. Each step adds the
            // UTF-16 code unit of the character.
            uint a = 1, b = 0;
            for (int i = 0; i < str.Length; i++)
            {
                // For "a" (97): a = 98 and b = 98.
                a = (a + str[i]) % 65521;
                b = (b + a) % 65521;
            }
            // b goes in the high 16 bits and a in the low 16, so "a" gives (98 << 16) | 98.
            uint checksum = (b << 16) | a;
            return checksum;
        }
    }
}
