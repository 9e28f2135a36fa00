// Stand-in for ZXing.Net.Mobile's Android scanner: the camera's frame is the image file named by the
// environment variable CAMERA_IMAGE; StbImageSharp reads it and ZXing.Net decodes the code in it.
using System;
using System.IO;
using System.Threading.Tasks;
using Android.Content;
using StbImageSharp;

namespace ZXing.Mobile
{
    public static class Resource
    {
        public static class Id
        {
            public static int contentFrame;
        }

        public static class Layout
        {
            public static int zxingscanneractivitylayout;
            public static int zxingscannerfragmentlayout;
        }
    }

    public class MobileBarcodeScanner
    {
        public MobileBarcodeScanner(Context context)
        {
        }

        public bool UseCustomOverlay { get; set; }
        public string TopText { get; set; }
        public string BottomText { get; set; }

        /// <summary>The code in the camera's frame, or null when there is no frame or no code in it.</summary>
        public Task<Result> Scan()
        {
            string frame = Environment.GetEnvironmentVariable("CAMERA_IMAGE");
            if (string.IsNullOrEmpty(frame) || !File.Exists(frame))
                return Task.FromResult<Result>(null);
            var image = ImageResult.FromMemory(File.ReadAllBytes(frame), ColorComponents.RedGreenBlueAlpha);
            var pixels = new RGBLuminanceSource(image.Data, image.Width, image.Height, RGBLuminanceSource.BitmapFormat.RGBA32);
            return Task.FromResult(new BarcodeReaderGeneric().Decode(pixels));
        }
    }
}
