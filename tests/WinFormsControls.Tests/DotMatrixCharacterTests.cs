/*
 * Checks that DotMatrixCharacter paints the right 5×8 dot pattern by rendering it to a bitmap and
 * reading colours back. NewLcd builds a 54-pixel-wide control whose lit and unlit dots have
 * distinct colours, Draw renders it with DrawToBitmap, and DrawnDots turns each dot's centre
 * colour into eight line bytes, so tests compare against plain byte arrays. Other tests cover
 * round dots, sizing from width and spacing, and CharacterGenerator's blank and full codes.
 */
using System.Drawing;
using IxveTix.WinForms.Lcd;
using Xunit;

namespace IxveTix.WinForms.Tests
{
    public class DotMatrixCharacterTests
    {
        private static readonly int Active = Color.Red.ToArgb();
        private static readonly int Inactive = Color.Blue.ToArgb();

        // Width 54 with Spacing 1 gives 10-pixel dots, 11 pixels apart
        private static DotMatrixCharacter NewLcd()
        {
            return new DotMatrixCharacter { Width = 54, ForeColor = Color.Red, InactiveColor = Color.Blue };
        }

        private static Bitmap Draw(DotMatrixCharacter lcd)
        {
            Bitmap bitmap = new Bitmap(lcd.Width, lcd.Height);
            lcd.DrawToBitmap(bitmap, new Rectangle(0, 0, lcd.Width, lcd.Height));
            return bitmap;
        }

        // Reads the 8 dot lines back from the colour at each dot's centre
        private static byte[] DrawnDots(DotMatrixCharacter lcd)
        {
            Bitmap bitmap = Draw(lcd);
            byte[] lines = new byte[8];
            for (int i = 0; i < 8; i++)
                for (int j = 0; j < 5; j++)
                {
                    // Dot j starts at j*11, so +5 lands inside it: for j=2, x is 27, within pixels
                    // 22–31.
                    int dot = bitmap.GetPixel(j * 11 + 5, i * 11 + 5).ToArgb();
                    // Any colour other than the two dot colours fails, so background or blended
                    // pixels at a centre are caught.
                    Assert.True(dot == Active || dot == Inactive, "dot colour " + dot.ToString("X"));
                    if (dot == Active)
                        lines[i] |= (byte)(0x10 >> j);
                }
            return lines;
        }

        [Fact]
        public void RomCharactersAreDrawnByCharacterAndByDdramCode()
        {
            DotMatrixCharacter lcd = NewLcd();
            lcd.Character = 'A';
            Assert.Equal(new byte[] { 0x0E, 0x11, 0x11, 0x11, 0x1F, 0x11, 0x11, 0x00 }, DrawnDots(lcd));
            lcd.Ddram = 0xB1;
            // The pattern now follows DDRAM code 0xB1 rather than the earlier 'A'.
            Assert.Equal(new byte[] { 0x1F, 0x01, 0x05, 0x06, 0x04, 0x04, 0x08, 0x00 }, DrawnDots(lcd));
        }

        [Fact]
        public void CgramDrawsItsEightBytesAndNothingForAnotherLength()
        {
            DotMatrixCharacter lcd = NewLcd();
            byte[] custom = { 0x01, 0x03, 0x07, 0x0F, 0x1F, 0x10, 0x08, 0x04 };
            lcd.DisplaySource = DisplaySource.CGRAM;
            lcd.Cgram = custom;
            Assert.Equal(custom, DrawnDots(lcd));
            // Seven bytes instead of eight, which the test expects to leave every dot unlit.
            lcd.Cgram = new byte[] { 0x1F, 0x1F, 0x1F, 0x1F, 0x1F, 0x1F, 0x1F };
            Assert.Equal(new byte[8], DrawnDots(lcd));
        }

        [Fact]
        public void CircleBlockLeavesTheDotCornersUnpainted()
        {
            DotMatrixCharacter lcd = NewLcd();
            lcd.CircleBlock = true;
            Bitmap bitmap = Draw(lcd);
            // (5,5) is the first dot's centre, still unlit-coloured, while (0,0) is its square's
            // corner, left in the back colour.
            Assert.Equal(Inactive, bitmap.GetPixel(5, 5).ToArgb());
            Assert.Equal(lcd.BackColor.ToArgb(), bitmap.GetPixel(0, 0).ToArgb());
        }

        [Fact]
        public void DotsGrowWithWidthAndSetTheHeightWhileSpacingIsZeroToNine()
        {
            DotMatrixCharacter lcd = new DotMatrixCharacter { Spacing = 0, Width = 45, ForeColor = Color.Red };
            lcd.DisplaySource = DisplaySource.CGRAM;
            lcd.Cgram = new byte[] { 0x10, 0, 0, 0, 0, 0, 0, 0 };
            Bitmap bitmap = Draw(lcd);
            // With Spacing 0, width 45 gives 9-pixel dots, so (8,8) is the first dot's last pixel
            // and (9,0), (0,9) belong to its neighbours.
            Assert.Equal(Active, bitmap.GetPixel(8, 8).ToArgb());
            Assert.NotEqual(Active, bitmap.GetPixel(9, 0).ToArgb());
            Assert.NotEqual(Active, bitmap.GetPixel(0, 9).ToArgb());
            lcd.Spacing = 10;
            lcd.Spacing = -1;
            // 72 is eight rows of 9 pixels, so both out-of-range spacings must leave Spacing at 0.
            Assert.Equal(72, lcd.Height);
            bool resized = false;
            lcd.Resize += (sender, e) => resized = true;
            // Height follows width, so a width change is expected to raise Resize.
            lcd.Width = 54;
            Assert.True(resized);
        }

        [Fact]
        public void CharacterGeneratorGivesBlankCodesEmptyAndFullCodesWhole()
        {
            Assert.Equal(new byte[8], CharacterGenerator.GetDdram(0x05));
            Assert.Equal(new byte[8], CharacterGenerator.GetDdram(0x80));
            Assert.Equal(new byte[] { 0x1F, 0x1F, 0x1F, 0x1F, 0x1F, 0x1F, 0x1F, 0x1F }, CharacterGenerator.GetDdram(0xFF));
        }
    }
}
