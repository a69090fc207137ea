/*
 * Picks the bitmap font used to draw a string. Text with any character in the Unicode Thai block
 * gets a font loaded from Resources at a fixed path, paired with a matching material variant. Any
 * other text keeps the font object it was given.
 */
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Services
{
    public class FontFallbackService
    {
        public BitmapFontData GetFontForText(string text, BitmapFontData fontData)
        {
            var font = fontData;
            if (doesContainsThaiSymbols(text))
            {
                var path = "Fonts/Tahoma/Tahoma";

                var newFont = Resources.Load<Font>(path);
                // The fallback material is built from the given font's material name, so fontData
                // must have both Font and Material set whenever the text contains Thai.
                var newMaterial = getFontMaterial(path, fontData);


                font = new BitmapFontData
                {
                    Font = newFont,
                    Material = newMaterial
                };
            }
            return font;
        }

        private bool doesContainsThaiSymbols(string text)
        {
            foreach (var symbol in text)
            {
                // 0x0E00 to 0x0E7F is the Unicode Thai block, so a character such as U+0E01
                // matches while Latin letters fall far below it.
                if (symbol >= 0x0E00 && symbol <= 0x0E7F)
                {
                    return true;
                }
            }
            return false;
        }

        private Material getFontMaterial(string path, BitmapFontData baseBitmapFontData)
        {
            // Drops as many leading characters as the base font's name has and keeps the rest as a
            // suffix. For example, font Arial with material Arial_Outline gives _Outline and loads
            // Fonts/Tahoma/Tahoma_Outline. A material name shorter than the font name makes
            // Substring throw.
            var materialSuffix = baseBitmapFontData.Material.name.Substring(baseBitmapFontData.Font.name.Length);
            var material = Resources.Load<Material>(path + materialSuffix);

            // When no material exists at the derived path, the original material is reused with
            // the new font.
            if (material != null)
            {
                return material;
            }
            return baseBitmapFontData.Material;
        }
    }
}
