/*
 * Draws a scanner viewport sized 1080 by 1920 onto RecordingCanvas by calling the protected
 * View.DispatchDraw through reflection, then checks the rounded rectangle's size: 810 is three
 * quarters of 1080 and 960 is half of 1920.
 */
using System.Reflection;
using Android.Views;
using DranoRio.Droid.Views.Controls;
using Xunit;

namespace DranoRio.Tests.Faults
{
    /// <summary>Faults in what the Android screens draw.</summary>
    public class ScreenFaultTests
    {
        [Fact]
        public void The_scan_window_is_three_quarters_of_the_width_and_half_of_the_height()
        {
            var viewport = new MetaScannerView.Viewport(Android.App.Application.Context) { Width = 1080, Height = 1920 };
            var canvas = new RecordingCanvas();

            typeof(View).GetMethod("DispatchDraw", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(viewport, new object[] { canvas });

            Assert.Equal(810, canvas.Drawn.Right - canvas.Drawn.Left);
            Assert.Equal(960, canvas.Drawn.Bottom - canvas.Drawn.Top);
        }
    }
}
