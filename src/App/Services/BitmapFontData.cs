/*
 * Pairs a bitmap font with the material used to render it.
 */
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Services
{
    public class BitmapFontData
    {
        public Font Font;
        public Material Material;
    }
}
