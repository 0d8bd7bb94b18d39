/*
 * A Canvas whose DrawRoundRect draws nothing but keeps the rectangle passed, so a test can measure
 * what a view drew.
 */
using Android.Graphics;

namespace DranoRio.Tests.Faults
{
    /// <summary>Keeps the last rounded rectangle drawn.</summary>
    public class RecordingCanvas : Canvas
    {
        public RectF Drawn { get; private set; }

        public override void DrawRoundRect(RectF rect, float rx, float ry, Paint paint)
        {
            Drawn = rect;
        }
    }
}
