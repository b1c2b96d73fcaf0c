/*
 * Checks the colour tables that CADcolors hands out: the 256-entry colour index table at chosen
 * indices, the grey table, the one-colour tables, and that each read of a table property gives a
 * new array.
 */
using System.Drawing;
using System.Linq;
using Xunit;

namespace AlriLia.Tests
{
    /// <summary>
    /// The colour tables of CADcolors.
    /// </summary>
    public class CADcolorsTests
    {
        /// <summary>
        /// Expected colours have alpha 0 and come from FromArgb. Color equality compares alpha and
        /// whether a colour is named, so a table entry that matches these cannot be Color.Red or
        /// any other named colour.
        /// </summary>
        static Color Rgb(int r, int g, int b)
        {
            return Color.FromArgb(0, r, g, b);
        }

        [Fact]
        public void ColourIndexTableHoldsTheIndexedColours()
        {
            Color[] palette = new CADcolors().AcadColorPalette;
            Assert.Equal(256, palette.Length);
            Assert.Equal(Rgb(255, 0, 0), palette[1]);
            Assert.Equal(Rgb(0, 0, 0), palette[7]);
            Assert.Equal(Rgb(128, 128, 128), palette[8]);
            Assert.Equal(Rgb(204, 102, 102), palette[13]);
            Assert.Equal(Rgb(0, 63, 255), palette[160]);
            Assert.Equal(Rgb(76, 38, 47), palette[249]);
            Assert.Equal(Rgb(229, 229, 229), palette[255]);
        }

        [Fact]
        public void GreyTableTruncatesEachChannel()
        {
            Color[] grey = new CADcolors().GreyScalePalette;
            // Red at index 1 becomes 76 and the grey 128 at index 8 becomes 127, so a grey
            // conversion that rounded instead would fail on index 8.
            Assert.Equal(Rgb(76, 76, 76), grey[1]);
            Assert.Equal(Rgb(127, 127, 127), grey[8]);
            Assert.Equal(Rgb(150, 150, 150), grey[3]);
            Assert.All(grey, colour => Assert.True(colour.R == colour.G && colour.G == colour.B));
        }

        [Fact]
        public void OneColourTablesMapEveryIndex()
        {
            CADcolors colours = new CADcolors();
            Assert.All(colours.RedPalette, colour => Assert.Equal(Rgb(255, 0, 0), colour));
            // default(Color) is Color.Empty, which Color equality tells apart from FromArgb(0, 0,
            // 0, 0), so every entry of the black table must be a default value.
            Assert.All(colours.BlackPalette, colour => Assert.Equal(default(Color), colour));
            Assert.All(colours.WhitePalette, colour => Assert.Equal(Rgb(255, 255, 255), colour));
            Assert.Equal(256, colours.BlackPalette.Length);
        }

        [Fact]
        public void ChangingAReturnedTableLeavesTheNextOne()
        {
            CADcolors colours = new CADcolors();
            Color[] first = colours.AcadColorPalette;
            first[1] = Color.Blue;
            colours.GreyScalePalette[1] = Color.Blue;
            colours.WhitePalette[5] = Color.Blue;
            Assert.Equal(Rgb(255, 0, 0), colours.AcadColorPalette[1]);
            Assert.Equal(Rgb(76, 76, 76), colours.GreyScalePalette[1]);
            Assert.Equal(Rgb(255, 255, 255), colours.WhitePalette[5]);
            Assert.NotSame(colours.RedPalette, colours.RedPalette);
        }
    }
}
