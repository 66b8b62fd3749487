/*
 * Keeps a fixed palette of solid brushes and hands out copies by index. Because the indexer
 * returns clones, callers own and dispose what they receive, and the palette itself stays intact
 * until Dispose releases it.
 */
namespace ElmeRel
{
    using System;
    using System.Drawing;

    public class FSBrushes : IDisposable
    {
        /// <summary>
        /// Fifteen entries, so valid indexes run from 0 to 14; entries 6 and 7 hold the same color.
        /// </summary>
        private SolidBrush[] brDefaults = new SolidBrush[]{
            new SolidBrush(Color.FromArgb(  0,  0,  0)),   // Black
            new SolidBrush(Color.FromArgb(255,255,255)),   // White
            new SolidBrush(Color.FromArgb(245,245,245)),   // WhiteSmoke
            new SolidBrush(Color.FromArgb(192,192,192)),   // Silver
            new SolidBrush(Color.FromArgb(211,211,211)),   // LightGray
            new SolidBrush(Color.FromArgb(112,128,144)),   // SlateGray
            new SolidBrush(Color.FromArgb(105,105,105)),   // DimGray
            new SolidBrush(Color.FromArgb(105,105,105)),   // DimGray
            new SolidBrush(Color.FromArgb(255,165,  0)),   // Orange
            new SolidBrush(Color.FromArgb(255, 69,  0)),   // OrangeRed
            new SolidBrush(Color.FromArgb(255,  0,  0)),   // Red
            new SolidBrush(Color.FromArgb(127,255,  0)),   // Chartreuse
            new SolidBrush(Color.FromArgb(240,248,255)),   // AliceBlue
            new SolidBrush(Color.FromArgb(138, 43,226)),   // BlueViolet
            new SolidBrush(Color.FromArgb(160, 32,240)), // Purple
        };

        public void Dispose()
        {
            foreach (SolidBrush sb in brDefaults)
            {
                sb.Dispose();
            }
        }
        public Brush this[int i]
        {
            get
            {
                // Clone makes a separate brush on each call, which disposing this palette does not
                // reach; an index outside 0 to 14 throws IndexOutOfRangeException.
                return (Brush)brDefaults[i].Clone();
            }
        }
    }
}
