/*
 * Converts colors between RGB and the HSV and HSL models, with every channel held as an int. Red,
 * green and blue come in on a 0–255 scale and are divided by 255 before the float math.
 * Saturation, value and lightness go back out scaled to 0–255, while hue stays in degrees from 0
 * up to below 360. RgbToHsv and RgbToHsl share the same hue steps and differ only in the third
 * channel and the saturation formula. HslToRgb passes each channel's shifted hue to the private
 * HueToRgb helper.
 */
using System;
using System.Linq;

namespace OBREREN.Common
{
    public static class ColorHelper
    {
        /// <summary>
        /// Hue comes from whichever channel is largest, with a 60-degree wedge per channel. For
        /// example RGB (255, 0, 0) gives max 1, min 0, hue 0, saturation 1 and value 1, so HSV (0,
        /// 255, 255).
        /// </summary>
        public static ColorHSV RgbToHsv(ColorRGB rgb)
        {
            float min, max, delta, h, s, v;
            float r = rgb.R / 255f;
            float g = rgb.G / 255f;
            float b = rgb.B / 255f;

            min = Math.Min(r, g);
            min = Math.Min(min, b);

            max = Math.Max(r, g);
            max = Math.Max(max, b);
            h = 0;
            // Gray, where all three channels match, has no defined hue and gets 0, which also
            // avoids dividing by a max - min of zero.
            if (max == min)
            {
                h = 0;
            }
            else if (max == r && g >= b)
            {
                h = 60 * (g - b) / (max - min) + 0;

            }
            else if (max == r && g < b)
            {
                // Red is largest but blue beats green, so the term is negative and adding 360
                // keeps the hue in 300 to 360. For example RGB (255, 0, 128) gives about -30.1 +
                // 360, stored as 329.
                h = 60 * (g - b) / (max - min) + 360;
            }
            else if (max == g)
            {
                h = 60 * (b - r) / (max - min) + 120;
            }
            else if (max == b)
            {
                h = 60 * (r - g) / (max - min) + 240;
            }

            // Black has max 0, so saturation is set to 0 instead of dividing by zero.
            if (max == 0)
            {
                s = 0;
            }
            else
            {
                s = (max - min) * 1f / max;
            }

            v = max;

            // The casts truncate rather than round, so a value just under a whole number drops by
            // one.
            return new ColorHSV((int)h, (int)(s * 255), (int)(v * 255));
        }
        /// <summary>
        /// Works in 60-degree sectors: i picks the sector and f is how far into it the hue lies. p
        /// is the lowest level, q falls across the sector and t rises across it.
        /// </summary>
        public static ColorRGB HsvToRgb(ColorHSV hsv)
        {
            // Hue 360 would give sector 6, which no case below covers, so it is pulled back to
            // 359.
            if (hsv.H == 360) hsv.H = 359;
            float r = 0, g = 0, b = 0;

            // Zero saturation is gray, so V goes to all three channels unscaled, since both sides
            // use 0–255.
            if (hsv.S == 0)
            {
                return new ColorRGB(hsv.V, hsv.V, hsv.V);
            }
            else
            {
                float s = hsv.S / 255f;
                float v = hsv.V / 255f;
                int i = (int)(hsv.H / 60f);

                int h = hsv.H;
                float f = h / 60f - i;
                float p = v * (1 - s);
                float q = v * (1 - f * s);
                float t = v * (1 - (1 - f) * s);

                // For example HSV (90, 255, 255) gives i = 1, f = 0.5, p = 0, q = 0.5 and t = 0.5,
                // so case 1 yields RGB (127, 255, 0) after scaling and truncation.
                switch (i)
                {
                    case 0:
                        r = v; g = t; b = p;
                        break;
                    case 1:
                        r = q; g = v; b = p;
                        break;
                    case 2:
                        r = p; g = v; b = t;
                        break;
                    case 3:
                        r = p; g = q; b = v;
                        break;
                    case 4:
                        r = t; g = p; b = v;
                        break;
                    case 5:
                        r = v; g = p; b = q;
                        break;

                }

                r = r * 255;
                g = g * 255;
                b = b * 255;
                while (r > 255) r -= 255;
                while (r < 0) r += 255;

                while (g > 255) g -= 255;
                while (g < 0) g += 255;

                while (b > 255) b -= 255;
                while (b < 0) b += 255;

                return new ColorRGB((int)r, (int)g, (int)b);

            }

        }
        /// <summary>
        /// Lightness is the mean of the largest and smallest channel. Saturation divides the spread
        /// by 2L below one half and by 2 - 2L from one half up.
        /// </summary>
        public static ColorHSL RgbToHsl(ColorRGB rgb)
        {
            float min, max, delta, h, s, v;
            float r = rgb.R / 255f;
            float g = rgb.G / 255f;
            float b = rgb.B / 255f;

            min = Math.Min(r, g);
            min = Math.Min(min, b);

            max = Math.Max(r, g);
            max = Math.Max(max, b);
            h = 0;
            if (max == min)
            {
                h = 0;
            }
            else if (max == r && g >= b)
            {
                h = 60 * (g - b) / (max - min) + 0;

            }
            else if (max == r && g < b)
            {
                h = 60 * (g - b) / (max - min) + 360;
            }
            else if (max == g)
            {
                h = 60 * (b - r) / (max - min) + 120;
            }
            else if (max == b)
            {
                h = 60 * (r - g) / (max - min) + 240;
            }

            // The local v holds lightness here, not value.
            v = 0.5f * (max + min);

            s = 0;
            // For example RGB (255, 128, 0) gives hue about 30.1, L = 0.5 and S = 1, stored as HSL
            // (30, 255, 127).
            if (v == 0 || max == min)
            {
                s = 0;
            }
            else if (0 < v && v < 0.5)
            {
                s = (max - min) / (v * 2);
            }
            else if (v >= 0.5)
            {
                s = (max - min) / (2 - 2 * v);
            }

            return new ColorHSL((int)h, (int)(s * 255), (int)(v * 255));
        }
        /// <summary>
        /// q is the upper level and p = 2L - q the lower one. Each channel reads HueToRgb at the
        /// hue shifted by +1/3, 0 and -1/3 of a turn.
        /// </summary>
        public static ColorRGB HslToRgb(ColorHSL hsl)
        {

            float r = 0, g = 0, b = 0;
            float s = hsl.S / 255f;
            float l = hsl.L / 255f;
            if (s == 0)
            {
                r = l;
                g = l;
                b = l;
            }
            else
            {
                float q, p;
                if (l < 0.5f)
                {
                    q = l * (1 + s);
                }
                else
                {
                    q = l + s - l * s;
                }
                p = 2 * l - q;
                float tr, tg, tb;
                // Hue becomes a fraction of a full turn so the shifts and wraps work on 0 to 1.
                // For example H = 300 gives 0.833, and the red shift 1.167 wraps to 0.167.
                float h = hsl.H / 360f;
                tr = h + 1f / 3f;
                // Wrapping by one turn keeps each shifted hue within 0 to 1 while H is within 0 to
                // 360.
                if (tr < 0) tr++;
                if (tr > 1) tr--;
                r = HueToRgb(p, q, tr);
                tr = h;
                if (tr < 0) tr++;
                if (tr > 1) tr--;
                g = HueToRgb(p, q, tr);
                tr = h - 1f / 3f;
                if (tr < 0) tr++;
                if (tr > 1) tr--;
                b = HueToRgb(p, q, tr);
            }

            // As in the other conversions, scaling back to 0–255 truncates.
            r *= 255; g *= 255; b *= 255;

            return new ColorRGB((int)r, (int)g, (int)b);
        }
        /// <summary>
        /// Gives one channel's level over a turn of 0 to 1. It rises from p to q in the first
        /// sixth, stays at q up to one half, falls back to p by two thirds, then stays at p. For
        /// example t = 1/12 lands halfway between p and q.
        /// </summary>
        private static float HueToRgb(float p, float q, float t)
        {
            if (t < 1f / 6f) return p + (q - p) * 6f * t;
            if (t < 0.5f) return q;
            if (t < 2f / 3f) return p + (q - p) * (2f / 3f - t) * 6f;
            return p;
        }
    }


}
