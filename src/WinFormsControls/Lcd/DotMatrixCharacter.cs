using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace IxveTix.WinForms.Lcd
{
    // DotMatrixCharacter.cs --Draws the 5x8 dot matrix of a character

    [ToolboxBitmap("Lcd\\lcd_char_logo.bmp")]
    public class DotMatrixCharacter : Control
    {
        // Display 8 lines of 5 dot matrix per character
        private const int DOT_COLS = 5;
        private const int DOT_ROWS = 8;

        // for drawing the active/inactive bits
        private SolidBrush activeBrush;
        private SolidBrush inactiveBrush;
        // Contains 8 lines of data from the CGRAM (same format as the CGROM's CGRAM data)
        private byte[] cgramData;
        // The type of data we are drawing (CGRAM or DDRAM locations)
        private DisplaySource charSource;
        // The DDRAM address of the ASCII character we want to draw
        private byte ddramAddress = 0;
        // Space between each block
        private int spacing = 1;
        // Size of a block
        private SizeF blockSize = new SizeF();
        // Draw circles instead of blocks
        private bool circleBlock = false;

        #region Properties

        [Browsable(true)]
        public bool CircleBlock
        {
            get { return this.circleBlock; }
            set
            {
                this.circleBlock = value;
                this.Invalidate();   
            }
        }
        [Browsable(true)]
        public byte[] Cgram
        {
            get { return this.cgramData; }
            set
            {
                // Arrays that are not exactly 8 rows are dropped to null, which draws all blocks
                // inactive. The array is kept by reference, so later changes to it show on the
                // next repaint.
                if (value == null || value.Length != DOT_ROWS)
                    this.cgramData = null;
                else
                    this.cgramData = value;
                this.Invalidate();
            }
        }

        public byte Ddram
        {
            get { return this.ddramAddress; }
            set
            {
                this.ddramAddress = value;
                this.Invalidate();
            }
        }

        public DisplaySource DisplaySource
        {
            get { return this.charSource; }
            set
            {
                this.charSource = value;
                Invalidate();
            }
        }

        /// <summary>
        /// The ASCII character to draw.
        /// <para>Does not look for DDRAM address. Cannot be used to
        /// draw other 8 locations in CGRAM and the CGROM that don't correspond
        /// to ASCII characters</para>
        /// </summary>
        [DefaultValue(0)]
        public char Character
        {
            // Shares the field with Ddram; setting a char above 255 keeps only its low 8 bits.
            get { return (char)this.ddramAddress; }
            set
            {
                this.ddramAddress = (byte)value;
                Invalidate();
            }
        }

        [DefaultValue(1), Description("Spacing between blocks")]
        public int Spacing
        {
            get { return this.spacing; }
            set {
                // Values outside 0 to 9 are ignored without error.
                if (value < 10 && value >= 0)
                {
                    this.spacing = value;
                    // Block size depends on spacing, so the layout and height are recomputed.
                    OnResize(null);
                    Invalidate();
                } // otherwise do nothing
            }
        }

        [Description("Active block color"), DefaultValue(typeof(Color),"Color.Black")]
        public override Color ForeColor
        {
            // The color lives in the brush rather than in the base ForeColor.
            get { return this.activeBrush.Color; }
            set {
                this.activeBrush.Color = value;
                Invalidate();
            }
        }

        [Description("Inactive block color"), DefaultValue(typeof(Color), "Color.YellowGreen")]
        public Color InactiveColor
        {
            get { return this.inactiveBrush.Color; }
            set {
                this.inactiveBrush.Color = value;
                Invalidate();
            }
        }
        #endregion

        public DotMatrixCharacter()
        {
            this.activeBrush = new SolidBrush(Color.Black);
            this.inactiveBrush = new SolidBrush(Color.YellowGreen);
            // Setting Width runs OnResize, which fixes the block size and the height.
            this.Width = 20; // make sure the DMC is wide enough to draw a
            // character
            this.charSource = DisplaySource.DDRAM;
            this.cgramData = null;
            this.DoubleBuffered = true;

            // ResizeRedraw will force a repaint when the control is resized
            // OptimizedDoubleBuffer for smooth drawing
            // UserPaint necessary along with OnPaint() for ResizeRedraw to work
            this.SetStyle(ControlStyles.UserPaint |
                ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer,
                true);
        }

        private void drawBlocks(Graphics g)
        {
            byte data;
            // select the character data to draw
            byte[] bitmap;
            switch (this.charSource)
            {
                // A null or wrong-length array draws a blank character rather than indexing past
                // the array.
                case DisplaySource.CGRAM:
                    // Take 8 bytes from CGRAM RAW data
                    if (this.cgramData == null || this.cgramData.Length != DOT_ROWS)
                        bitmap = new byte[DOT_ROWS];
                    else
                        bitmap = cgramData;
                    break;

                case DisplaySource.DDRAM:
                // Also reached for a DisplaySource value outside the enum, including zero.
                default: // Take 8 bytes of CGROM/CGRAM data based on a 8-bit value (DDRAM pointer)
                    bitmap = CharacterGenerator.GetDdram(this.ddramAddress);
                    break;
            }
            // Draw each of the 8 lines...
            for (int i = 0; i < DOT_ROWS; i++)
            {
                // Check each of the bits in the CGRAM/ROM mask...
                data = 0x10; // MSB
                // The mask starts at 0x10, so bit 4 is the leftmost column and bit 0 the
                // rightmost; bits 5 to 7 of each row are never shown.
                for (int j = 0; j < DOT_COLS; j++)
                {
                    // Draw active/inactive blocks
                    if ((data & bitmap[i]) == 0) // inactive
                        if (this.circleBlock == false)
                            g.FillRectangle(inactiveBrush, j * (blockSize.Width + spacing),
                                i * (blockSize.Height + spacing), blockSize.Width, blockSize.Height);
                        else
                            g.FillEllipse(inactiveBrush, j * (blockSize.Width + spacing),
                                i * (blockSize.Height + spacing), blockSize.Width, blockSize.Height);
                    else // active
                        if (this.circleBlock == false)
                            g.FillRectangle(activeBrush, j * (blockSize.Width + spacing),
                                i * (blockSize.Height + spacing), blockSize.Width, blockSize.Height);
                        else
                            g.FillEllipse(activeBrush, j * (blockSize.Width + spacing),
                                    i * (blockSize.Height + spacing), blockSize.Width, blockSize.Height);

                    data >>= 1; // shift right
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            this.drawBlocks(e.Graphics);
        }

        protected override void OnResize(EventArgs e)
        {
            // Blocks are square and fill the width. For Width 20 and spacing 1: (20 - 4) / 5 = 3.2
            // per block, so Height = 7 + 25.6 = 32 after truncation.
            this.blockSize.Width = (this.Width - spacing * (DOT_COLS - 1)) / (float) DOT_COLS;
            this.blockSize.Height = this.blockSize.Width;
            // Height is derived from Width, so any height set by a caller is overwritten here.
            this.Height = (int) (this.spacing * (DOT_ROWS - 1) + this.blockSize.Height * DOT_ROWS);
            base.OnResize(e);
        }
    }
}
