/*
 * Plain integer colour structs for RGB, HSV and HSL, each holding three components set by its
 * constructor with no range checks or conversions, and comparing field by field through default
 * struct equality.
 */
namespace OBREREN.Common
{
    /// <summary>
    /// RGB颜色，各分量0-255
    /// </summary>
    public struct ColorRGB
    {
        public int R, G, B;
        public ColorRGB(int r, int g, int b) { R = r; G = g; B = b; }
    }

    /// <summary>
    /// HSV颜色：H为0-359度，S、V为0-255
    /// </summary>
    public struct ColorHSV
    {
        public int H, S, V;
        public ColorHSV(int h, int s, int v) { H = h; S = s; V = v; }
    }

    /// <summary>
    /// HSL颜色：H为0-359度，S、L为0-255
    /// </summary>
    public struct ColorHSL
    {
        public int H, S, L;
        public ColorHSL(int h, int s, int l) { H = h; S = s; L = l; }
    }
}
