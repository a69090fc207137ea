/*
 * Sniffs downloaded bytes to tell whether they are a PNG or JPEG image. It checks the four-byte
 * PNG signature and the two-byte JPEG start marker.
 */
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Services.Assets
{
    public static class WWWHelper
    {
        public static bool IsStaticImage(WWW www)
        {
            byte[] bytes = www.bytes;
            // Null data, or fewer than four bytes, gives false even when the first two bytes would
            // match JPEG.
            if (bytes == null || bytes.Length < 4)
            {
                return false;
            }
            bool png = bytes[0] == 0x89 && bytes[1] == 0x50 && bytes[2] == 0x4E && bytes[3] == 0x47;
            bool jpeg = bytes[0] == 0xFF && bytes[1] == 0xD8;
            return png || jpeg;
        }
    }
}
