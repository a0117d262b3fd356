/*
 * Scans a barcode with the ZXing camera scanner and returns its text to shared code as
 * IScanBarcode through the dependency service. ScanBarcode shows guidance text, waits for a scan
 * with auto-rotation off, then passes the result to HandleResult to turn it into a string.
 */
using System;
using Solrato;
using Solrato.Droid;
using ZXing.Mobile;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using Android.Runtime;

[assembly: Xamarin.Forms.Dependency(typeof(ScanBarcodeService))]

namespace Solrato.Droid
{
    [Preserve (Conditional = true)]
    public class ScanBarcodeService : IScanBarcode
    {
        [Preserve (Conditional = true)]
        public ScanBarcodeService()
        {
        }

        [Preserve(Conditional = true)]
        public async Task<string> ScanBarcode()
        {
            MobileBarcodeScanner scanner = new MobileBarcodeScanner();
            scanner.TopText = "Align barcode with the red line";
            scanner.BottomText = "Center the barcode and avoid glare and shadows";
            ZXing.Result result = await scanner.Scan(new MobileBarcodeScanningOptions
            {
                AutoRotate = false
            });

            return HandleResult(result);
        }

        [Preserve(Conditional = true)]
        private string HandleResult(ZXing.Result result)
        {
            var msg = string.Empty;
            // A null result from the scanner becomes an empty string, so callers get an empty
            // string instead of null.
            if (result != null)
            {
                msg = result.Text;
            }
            return msg;
        }
    }


}
