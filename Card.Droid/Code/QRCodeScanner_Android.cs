/*
 * Scans a QR code with the ZXing camera scanner and returns its text, registered for
 * DependencyService as the Android IQRCodeScanner. ScanAsync shows the built-in overlay with
 * guidance text and awaits the scan.
 */
using System;
using Android.Content;
using Xamarin.Forms;
using Card.Interfaces;
using System.Threading.Tasks;
using ZXing.Mobile;
using ZXing;

[assembly: Dependency(typeof(Card.Droid.Code.QRCodeScanner_android))]

namespace Card.Droid.Code
{
    public class QRCodeScanner_android : Java.Lang.Object, IQRCodeScanner
    {
        public async Task<string> ScanAsync()
        {
            var context = Forms.Context;

            var scanner = new MobileBarcodeScanner(context);
            scanner.UseCustomOverlay = false;
            scanner.TopText = "Hold camera about 6 inches from QR code";
            scanner.BottomText = "Wait for the QR code to scan automatically";

            var result = await scanner.Scan();

            // A null result or empty text both yield string.Empty, so callers never receive null.
            if (result != null && !string.IsNullOrEmpty(result.Text))
                return result.Text;
            else
                return string.Empty;
        }
    }
}
