// Stands in for ZXing.Net.Mobile's MobileBarcodeScanningOptions: which barcode formats to look for.
using System.Collections.Generic;

namespace ZXing.Mobile
{
    public class MobileBarcodeScanningOptions
    {
        public List<BarcodeFormat> PossibleFormats { get; set; } = new List<BarcodeFormat>();
    }
}
