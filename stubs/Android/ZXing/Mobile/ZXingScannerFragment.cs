// Stands in for ZXing.Net.Mobile's Android scanner fragment. The camera is a device that this
// machine does not have: scanning starts and stops, and analysis can be paused, but no frame
// arrives, so the result callback is never called.
using System;

namespace ZXing.Mobile
{
    public class ZXingScannerFragment : AndroidX.Fragment.App.Fragment
    {
        public bool UseCustomOverlayView { get; set; }

        public bool IsAnalyzing { get; private set; }

        public void StartScanning(Action<Result> scanResultHandler, MobileBarcodeScanningOptions options = null)
        {
            IsAnalyzing = true;
        }

        public void StopScanning()
        {
            IsAnalyzing = false;
        }

        public void PauseAnalysis()
        {
            IsAnalyzing = false;
        }

        public void ResumeAnalysis()
        {
            IsAnalyzing = true;
        }
    }
}
