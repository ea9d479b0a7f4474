using System;
using System.Drawing;
using System.Windows.Forms;
using IxveTix.WinForms.Lcd;

namespace IxveTix.WinForms.Examples
{
    // Program.cs --Shows a text and one custom character as DotMatrixCharacter controls

    static class Program
    {
        /// <summary>
        /// WinForms controls need a single-threaded apartment on the UI thread.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            string text = args.Length > 0 ? args[0] : "Hello";
            // Each column takes 34 pixels (a 30-pixel control and a 4-pixel gap) plus a 10-pixel
            // margin. "Hello" gives 180; empty text still gives 78.
            Form form = new Form { Text = "LcdExample", ClientSize = new Size(Math.Max(text.Length, 2) * 34 + 10, 130) };
            // one control a character, from the character ROM
            for (int i = 0; i < text.Length; i++)
                form.Controls.Add(new DotMatrixCharacter { Width = 30, Location = new Point(10 + i * 34, 10), Character = text[i] });
            // a custom character (a heart) from CGRAM, with round dots in other colours
            form.Controls.Add(new DotMatrixCharacter
            {
                Width = 30,
                Location = new Point(10, 70),
                DisplaySource = DisplaySource.CGRAM,
                Cgram = new byte[] { 0x00, 0x0A, 0x1F, 0x1F, 0x0E, 0x04, 0x00, 0x00 },
                CircleBlock = true,
                ForeColor = Color.Red,
                InactiveColor = Color.MistyRose
            });
            // Blocks until the form is closed.
            Application.Run(form);
        }
    }
}
