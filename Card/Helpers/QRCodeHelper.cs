using System.Threading.Tasks;
using Card.Interfaces;
using Xamarin.Forms;

namespace Card.Helpers
{
    public static class QRCodeHelper
    {
        /// <summary>The text of the QR code that the camera sees, or empty.</summary>
        public static Task<string> QRCodeScanner()
        {
            // Resolved on each call from the IQRCodeScanner that the platform project registers.
            return DependencyService.Get<IQRCodeScanner>().ScanAsync();
        }
    }
}
