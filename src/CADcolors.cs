/*
 * Builds 256-entry System.Drawing.Color palettes indexed 0 to 255: a fixed table of indexed
 * colours, a greyscale version derived from it, and three single-value palettes (red, white and
 * one left at the default Color value). Each property getter allocates a new array on every read,
 * stores it in its backing field and returns it. Callers therefore never share an array between
 * reads, and writing into a returned array does not change later results. The greyscale getter
 * must run FillPalette first because it reads the indexed table through the shared AcadColorPal
 * field. Every setter discards its value, and every colour built here passes 0 as the alpha
 * argument of Color.FromArgb.
 */
using System.Drawing;

namespace AlriLia
{
    /// <summary>
    /// No constructor or set-up call is needed, because every palette is built on demand inside its
    /// getter. An instance holds nothing meaningful until a property is read.
    /// </summary>
    public class CADcolors     
    {
        /// <summary>
        /// Holds the table most recently built by FillPalette. It is null on a fresh instance, and
        /// each call to FillPalette replaces it with a new, identically filled array.
        /// </summary>
        private Color[] AcadColorPal;
        /// <summary>
        /// Backing fields for the derived palettes. Each is overwritten with a fresh array on every
        /// read of its property and is never read elsewhere in this class, so it only remembers the
        /// last result handed out.
        /// </summary>
        private Color[] GreyScalePal;
        private Color[] RedPal;
        private Color[] BlackPal;
        private Color[] WhitePal;
        /// <summary>
        /// Rebuilds the whole indexed table on every read instead of caching it, so each caller
        /// gets its own 256-entry array. Editing that array leaves the next read unaffected.
        /// </summary>
        public Color[] AcadColorPalette
        {
            get { FillPalette(); return AcadColorPal; }
            // Assignments compile but are thrown away, and the getter always regenerates the
            // table. No custom palette can be installed through this property, and the other
            // setters below behave the same way.
            set { return; }
        }
        /// <summary>
        /// Converts each indexed colour to a neutral grey of similar brightness, keeping the same
        /// index. This way index n of this palette corresponds to index n of AcadColorPalette.
        /// </summary>
        public Color[] GreyScalePalette
        {
            get
            {
                // Must come first: the loop reads AcadColorPal, which is null on a fresh instance
                // until FillPalette has built it.
                FillPalette();
                // Allocated fresh on every read, so greyscale arrays handed out earlier are never
                // altered by a later read.
                GreyScalePal = new Color[256];
                int r, g, b, a;
                for (int i = 0; i < 256; i++)
                {
                    // Weighted luma sum using the common 0.30/0.59/0.11 weights, with each product
                    // truncated toward zero by the int cast before adding. Index 8 (128,128,128)
                    // gives 38 + 75 + 14 = 127, one below its input. Index 1 (255,0,0) gives 76 +
                    // 0 + 0 = 76.
                    r = (int)((AcadColorPal[i].R) * 0.30);
                    g = (int)((AcadColorPal[i].G) * 0.59);
                    b = (int)((AcadColorPal[i].B) * 0.11);
                    // The weights add to 1.00 and each term is truncated, so the level stays
                    // within 0 to 255 and FromArgb accepts it. Even (255,255,255) would give 76 +
                    // 150 + 28 = 254. The brightest entry actually present, 229 at index 255,
                    // becomes 68 + 135 + 25 = 228.
                    a = r + g + b;
                    // Writes the same level into red, green and blue so the entry is neutral grey,
                    // with alpha 0 like the source table. Duplicate source colours, such as the
                    // black at indices 0, 7 and 250, give identical grey entries.
                    GreyScalePal[i] = Color.FromArgb(0, a, a, a);
                }                
                return GreyScalePal;
            }
            set { return; }
        }
        public Color[] RedPalette
        {
            get
            {
                // Every slot gets the same pure red, so the index chosen never changes the colour
                // returned. A new array is still built on every read.
                RedPal = new Color[256];
                for (int i = 0; i < 256; i++)
                {
                    RedPal[i] = Color.FromArgb(0, 255, 0, 0);
                }

                return RedPal;
            }
            set { return; }
        }
        public Color[] BlackPalette
        {
            get
            {
                // Left unfilled, so each slot keeps the default Color value (Color.Empty), whose
                // ARGB value is zero. Unlike every other palette here, these entries are not made
                // through FromArgb, so IsEmpty reports true for each of them.
                BlackPal = new Color[256];
               
                return BlackPal;
            }
            set { return; }
        }
        public Color[] WhitePalette
        {
            get
            {
                // All 256 entries are pure white with alpha 0, rebuilt on each read just like the
                // red palette.
                WhitePal = new Color[256];
                for (int i = 0; i < 256; i++)
                {
                    WhitePal[i] = Color.FromArgb(0, 255, 255, 255);
                }
                return WhitePal;
            }
            set { return; }
        }
        /// <summary>
        /// Allocates a new 256-entry array on each call and assigns every index explicitly, so no
        /// slot keeps a default value. Only the AcadColorPalette and GreyScalePalette getters call
        /// it. Indices 10 to 249 follow the regular hue scheme described at the entries below.
        /// </summary>
        private void FillPalette()
        {
            AcadColorPal = new Color[256];
            // Index 0 and index 7 are both black. Indices 1 to 6 repeat the full-strength colours
            // found again at 10, 50, 90, 130, 170 and 210, so mapping a colour back to a single
            // index is ambiguous.
            AcadColorPal[0] = Color.FromArgb(0, 0, 0, 0);
            AcadColorPal[1] = Color.FromArgb(0, 255, 0, 0);
            AcadColorPal[2] = Color.FromArgb(0, 255, 255, 0);
            AcadColorPal[3] = Color.FromArgb(0, 0, 255, 0);
            AcadColorPal[4] = Color.FromArgb(0, 0, 255, 255);
            AcadColorPal[5] = Color.FromArgb(0, 0, 0, 255);
            AcadColorPal[6] = Color.FromArgb(0, 255, 0, 255);
            AcadColorPal[7] = Color.FromArgb(0, 0, 0, 0);
            // Indices 8 and 9 are mid and light grey, the only neutral entries outside 0, 7 and
            // 250 to 255.
            AcadColorPal[8] = Color.FromArgb(0, 128, 128, 128);
            AcadColorPal[9] = Color.FromArgb(0, 192, 192, 192);
            // From here to 249, entries come in 24 hue blocks of ten, one block starting every ten
            // indices. Even offsets within a block hold the pure hue at maxima 255, 204, 153, 127
            // and 76. Each following odd entry raises the lower channels halfway toward that
            // maximum, for example index 11 = (255,127,127) and index 13 = (204,102,102).
            AcadColorPal[10] = Color.FromArgb(0, 255, 0, 0);
            AcadColorPal[11] = Color.FromArgb(0, 255, 127, 127);
            AcadColorPal[12] = Color.FromArgb(0, 204, 0, 0);
            AcadColorPal[13] = Color.FromArgb(0, 204, 102, 102);
            AcadColorPal[14] = Color.FromArgb(0, 153, 0, 0);
            AcadColorPal[15] = Color.FromArgb(0, 153, 76, 76);
            AcadColorPal[16] = Color.FromArgb(0, 127, 0, 0);
            AcadColorPal[17] = Color.FromArgb(0, 127, 63, 63);
            AcadColorPal[18] = Color.FromArgb(0, 76, 0, 0);
            AcadColorPal[19] = Color.FromArgb(0, 76, 38, 38);
            // Between blocks the hue advances by raising one channel in quarter steps of the
            // maximum. Block 20 adds green 63, block 30 adds 127 and block 40 adds 191, arriving
            // at yellow (255,255,0) in block 50.
            AcadColorPal[20] = Color.FromArgb(0, 255, 63, 0);
            AcadColorPal[21] = Color.FromArgb(0, 255, 159, 127);
            AcadColorPal[22] = Color.FromArgb(0, 204, 51, 0);
            AcadColorPal[23] = Color.FromArgb(0, 204, 127, 102);
            AcadColorPal[24] = Color.FromArgb(0, 153, 38, 0);
            AcadColorPal[25] = Color.FromArgb(0, 153, 95, 76);
            AcadColorPal[26] = Color.FromArgb(0, 127, 31, 0);
            AcadColorPal[27] = Color.FromArgb(0, 127, 79, 63);
            AcadColorPal[28] = Color.FromArgb(0, 76, 19, 0);
            AcadColorPal[29] = Color.FromArgb(0, 76, 47, 38);
            AcadColorPal[30] = Color.FromArgb(0, 255, 127, 0);
            AcadColorPal[31] = Color.FromArgb(0, 255, 191, 127);
            AcadColorPal[32] = Color.FromArgb(0, 204, 102, 0);
            AcadColorPal[33] = Color.FromArgb(0, 204, 153, 102);
            AcadColorPal[34] = Color.FromArgb(0, 153, 76, 0);
            AcadColorPal[35] = Color.FromArgb(0, 153, 114, 76);
            AcadColorPal[36] = Color.FromArgb(0, 127, 63, 0);
            AcadColorPal[37] = Color.FromArgb(0, 127, 95, 63);
            AcadColorPal[38] = Color.FromArgb(0, 76, 38, 0);
            AcadColorPal[39] = Color.FromArgb(0, 76, 57, 38);
            AcadColorPal[40] = Color.FromArgb(0, 255, 191, 0);
            AcadColorPal[41] = Color.FromArgb(0, 255, 223, 127);
            AcadColorPal[42] = Color.FromArgb(0, 204, 153, 0);
            AcadColorPal[43] = Color.FromArgb(0, 204, 178, 102);
            AcadColorPal[44] = Color.FromArgb(0, 153, 114, 0);
            AcadColorPal[45] = Color.FromArgb(0, 153, 133, 76);
            AcadColorPal[46] = Color.FromArgb(0, 127, 95, 0);
            AcadColorPal[47] = Color.FromArgb(0, 127, 111, 63);
            AcadColorPal[48] = Color.FromArgb(0, 76, 57, 0);
            AcadColorPal[49] = Color.FromArgb(0, 76, 66, 38);
            AcadColorPal[50] = Color.FromArgb(0, 255, 255, 0);
            AcadColorPal[51] = Color.FromArgb(0, 255, 255, 127);
            AcadColorPal[52] = Color.FromArgb(0, 204, 204, 0);
            AcadColorPal[53] = Color.FromArgb(0, 204, 204, 102);
            AcadColorPal[54] = Color.FromArgb(0, 153, 153, 0);
            AcadColorPal[55] = Color.FromArgb(0, 153, 153, 76);
            AcadColorPal[56] = Color.FromArgb(0, 127, 127, 0);
            AcadColorPal[57] = Color.FromArgb(0, 127, 127, 63);
            AcadColorPal[58] = Color.FromArgb(0, 76, 76, 0);
            AcadColorPal[59] = Color.FromArgb(0, 76, 76, 38);
            // After yellow, red is lowered in the same quarter steps (191, 127, 63) until block 90
            // is pure green.
            AcadColorPal[60] = Color.FromArgb(0, 191, 255, 0);
            AcadColorPal[61] = Color.FromArgb(0, 223, 255, 127);
            AcadColorPal[62] = Color.FromArgb(0, 153, 204, 0);
            AcadColorPal[63] = Color.FromArgb(0, 178, 204, 102);
            AcadColorPal[64] = Color.FromArgb(0, 114, 153, 0);
            AcadColorPal[65] = Color.FromArgb(0, 133, 153, 76);
            AcadColorPal[66] = Color.FromArgb(0, 95, 127, 0);
            AcadColorPal[67] = Color.FromArgb(0, 111, 127, 63);
            AcadColorPal[68] = Color.FromArgb(0, 57, 76, 0);
            AcadColorPal[69] = Color.FromArgb(0, 66, 76, 38);
            AcadColorPal[70] = Color.FromArgb(0, 127, 255, 0);
            AcadColorPal[71] = Color.FromArgb(0, 191, 255, 127);
            AcadColorPal[72] = Color.FromArgb(0, 102, 204, 0);
            AcadColorPal[73] = Color.FromArgb(0, 153, 204, 102);
            AcadColorPal[74] = Color.FromArgb(0, 76, 153, 0);
            AcadColorPal[75] = Color.FromArgb(0, 114, 153, 76);
            AcadColorPal[76] = Color.FromArgb(0, 63, 127, 0);
            AcadColorPal[77] = Color.FromArgb(0, 95, 127, 63);
            AcadColorPal[78] = Color.FromArgb(0, 38, 76, 0);
            AcadColorPal[79] = Color.FromArgb(0, 57, 76, 38);
            AcadColorPal[80] = Color.FromArgb(0, 63, 255, 0);
            AcadColorPal[81] = Color.FromArgb(0, 159, 255, 127);
            AcadColorPal[82] = Color.FromArgb(0, 51, 204, 0);
            AcadColorPal[83] = Color.FromArgb(0, 127, 204, 102);
            AcadColorPal[84] = Color.FromArgb(0, 38, 153, 0);
            AcadColorPal[85] = Color.FromArgb(0, 95, 153, 76);
            AcadColorPal[86] = Color.FromArgb(0, 31, 127, 0);
            AcadColorPal[87] = Color.FromArgb(0, 79, 127, 63);
            AcadColorPal[88] = Color.FromArgb(0, 19, 76, 0);
            AcadColorPal[89] = Color.FromArgb(0, 47, 76, 38);
            AcadColorPal[90] = Color.FromArgb(0, 0, 255, 0);
            AcadColorPal[91] = Color.FromArgb(0, 127, 255, 127);
            AcadColorPal[92] = Color.FromArgb(0, 0, 204, 0);
            AcadColorPal[93] = Color.FromArgb(0, 102, 204, 102);
            AcadColorPal[94] = Color.FromArgb(0, 0, 153, 0);
            AcadColorPal[95] = Color.FromArgb(0, 76, 153, 76);
            AcadColorPal[96] = Color.FromArgb(0, 0, 127, 0);
            AcadColorPal[97] = Color.FromArgb(0, 63, 127, 63);
            AcadColorPal[98] = Color.FromArgb(0, 0, 76, 0);
            AcadColorPal[99] = Color.FromArgb(0, 38, 76, 38);
            // From pure green, blue is added in quarter steps over blocks 100 to 120, reaching
            // cyan (0,255,255) at block 130. Green is then reduced until block 170 is pure blue.
            AcadColorPal[100] = Color.FromArgb(0, 0, 255, 63);
            AcadColorPal[101] = Color.FromArgb(0, 127, 255, 159);
            AcadColorPal[102] = Color.FromArgb(0, 0, 204, 51);
            AcadColorPal[103] = Color.FromArgb(0, 102, 204, 127);
            AcadColorPal[104] = Color.FromArgb(0, 0, 153, 38);
            AcadColorPal[105] = Color.FromArgb(0, 76, 153, 95);
            AcadColorPal[106] = Color.FromArgb(0, 0, 127, 31);
            AcadColorPal[107] = Color.FromArgb(0, 63, 127, 79);
            AcadColorPal[108] = Color.FromArgb(0, 0, 76, 19);
            AcadColorPal[109] = Color.FromArgb(0, 38, 76, 47);
            AcadColorPal[110] = Color.FromArgb(0, 0, 255, 127);
            AcadColorPal[111] = Color.FromArgb(0, 127, 255, 191);
            AcadColorPal[112] = Color.FromArgb(0, 0, 204, 102);
            AcadColorPal[113] = Color.FromArgb(0, 102, 204, 153);
            AcadColorPal[114] = Color.FromArgb(0, 0, 153, 76);
            AcadColorPal[115] = Color.FromArgb(0, 76, 153, 114);
            AcadColorPal[116] = Color.FromArgb(0, 0, 127, 63);
            AcadColorPal[117] = Color.FromArgb(0, 63, 127, 95);
            AcadColorPal[118] = Color.FromArgb(0, 0, 76, 38);
            AcadColorPal[119] = Color.FromArgb(0, 38, 76, 57);
            AcadColorPal[120] = Color.FromArgb(0, 0, 255, 191);
            AcadColorPal[121] = Color.FromArgb(0, 127, 255, 223);
            AcadColorPal[122] = Color.FromArgb(0, 0, 204, 153);
            AcadColorPal[123] = Color.FromArgb(0, 102, 204, 178);
            AcadColorPal[124] = Color.FromArgb(0, 0, 153, 114);
            AcadColorPal[125] = Color.FromArgb(0, 76, 153, 133);
            AcadColorPal[126] = Color.FromArgb(0, 0, 127, 95);
            AcadColorPal[127] = Color.FromArgb(0, 63, 127, 111);
            AcadColorPal[128] = Color.FromArgb(0, 0, 76, 57);
            AcadColorPal[129] = Color.FromArgb(0, 38, 76, 66);
            AcadColorPal[130] = Color.FromArgb(0, 0, 255, 255);
            AcadColorPal[131] = Color.FromArgb(0, 127, 255, 255);
            AcadColorPal[132] = Color.FromArgb(0, 0, 204, 204);
            AcadColorPal[133] = Color.FromArgb(0, 102, 204, 204);
            AcadColorPal[134] = Color.FromArgb(0, 0, 153, 153);
            AcadColorPal[135] = Color.FromArgb(0, 76, 153, 153);
            AcadColorPal[136] = Color.FromArgb(0, 0, 127, 127);
            AcadColorPal[137] = Color.FromArgb(0, 63, 127, 127);
            AcadColorPal[138] = Color.FromArgb(0, 0, 76, 76);
            AcadColorPal[139] = Color.FromArgb(0, 38, 76, 76);
            AcadColorPal[140] = Color.FromArgb(0, 0, 191, 255);
            AcadColorPal[141] = Color.FromArgb(0, 127, 223, 255);
            AcadColorPal[142] = Color.FromArgb(0, 0, 153, 204);
            AcadColorPal[143] = Color.FromArgb(0, 102, 178, 204);
            AcadColorPal[144] = Color.FromArgb(0, 0, 114, 153);
            AcadColorPal[145] = Color.FromArgb(0, 76, 133, 153);
            AcadColorPal[146] = Color.FromArgb(0, 0, 95, 127);
            AcadColorPal[147] = Color.FromArgb(0, 63, 111, 127);
            AcadColorPal[148] = Color.FromArgb(0, 0, 57, 76);
            AcadColorPal[149] = Color.FromArgb(0, 38, 66, 76);
            AcadColorPal[150] = Color.FromArgb(0, 0, 127, 255);
            AcadColorPal[151] = Color.FromArgb(0, 127, 191, 255);
            AcadColorPal[152] = Color.FromArgb(0, 0, 102, 204);
            AcadColorPal[153] = Color.FromArgb(0, 102, 153, 204);
            AcadColorPal[154] = Color.FromArgb(0, 0, 76, 153);
            AcadColorPal[155] = Color.FromArgb(0, 76, 114, 153);
            AcadColorPal[156] = Color.FromArgb(0, 0, 63, 127);
            AcadColorPal[157] = Color.FromArgb(0, 63, 95, 127);
            AcadColorPal[158] = Color.FromArgb(0, 0, 38, 76);
            AcadColorPal[159] = Color.FromArgb(0, 38, 57, 76);
            AcadColorPal[160] = Color.FromArgb(0, 0, 63, 255);
            AcadColorPal[161] = Color.FromArgb(0, 127, 159, 255);
            AcadColorPal[162] = Color.FromArgb(0, 0, 51, 204);
            AcadColorPal[163] = Color.FromArgb(0, 102, 127, 204);
            AcadColorPal[164] = Color.FromArgb(0, 0, 38, 153);
            AcadColorPal[165] = Color.FromArgb(0, 76, 95, 153);
            AcadColorPal[166] = Color.FromArgb(0, 0, 31, 127);
            AcadColorPal[167] = Color.FromArgb(0, 63, 79, 127);
            AcadColorPal[168] = Color.FromArgb(0, 0, 19, 76);
            AcadColorPal[169] = Color.FromArgb(0, 38, 47, 76);
            AcadColorPal[170] = Color.FromArgb(0, 0, 0, 255);
            AcadColorPal[171] = Color.FromArgb(0, 127, 127, 255);
            AcadColorPal[172] = Color.FromArgb(0, 0, 0, 204);
            AcadColorPal[173] = Color.FromArgb(0, 102, 102, 204);
            AcadColorPal[174] = Color.FromArgb(0, 0, 0, 153);
            AcadColorPal[175] = Color.FromArgb(0, 76, 76, 153);
            AcadColorPal[176] = Color.FromArgb(0, 0, 0, 127);
            AcadColorPal[177] = Color.FromArgb(0, 63, 63, 127);
            AcadColorPal[178] = Color.FromArgb(0, 0, 0, 76);
            AcadColorPal[179] = Color.FromArgb(0, 38, 38, 76);
            // After pure blue, red is added over blocks 180 to 200 to reach magenta at 210. Blocks
            // 220 to 240 then lower blue again, closing the cycle just short of the red that block
            // 10 starts with.
            AcadColorPal[180] = Color.FromArgb(0, 63, 0, 255);
            AcadColorPal[181] = Color.FromArgb(0, 159, 127, 255);
            AcadColorPal[182] = Color.FromArgb(0, 51, 0, 204);
            AcadColorPal[183] = Color.FromArgb(0, 127, 102, 204);
            AcadColorPal[184] = Color.FromArgb(0, 38, 0, 153);
            AcadColorPal[185] = Color.FromArgb(0, 95, 76, 153);
            AcadColorPal[186] = Color.FromArgb(0, 31, 0, 127);
            AcadColorPal[187] = Color.FromArgb(0, 79, 63, 127);
            AcadColorPal[188] = Color.FromArgb(0, 19, 0, 76);
            AcadColorPal[189] = Color.FromArgb(0, 47, 38, 76);
            AcadColorPal[190] = Color.FromArgb(0, 127, 0, 255);
            AcadColorPal[191] = Color.FromArgb(0, 191, 127, 255);
            AcadColorPal[192] = Color.FromArgb(0, 102, 0, 204);
            AcadColorPal[193] = Color.FromArgb(0, 153, 102, 204);
            AcadColorPal[194] = Color.FromArgb(0, 76, 0, 153);
            AcadColorPal[195] = Color.FromArgb(0, 114, 76, 153);
            AcadColorPal[196] = Color.FromArgb(0, 63, 0, 127);
            AcadColorPal[197] = Color.FromArgb(0, 95, 63, 127);
            AcadColorPal[198] = Color.FromArgb(0, 38, 0, 76);
            AcadColorPal[199] = Color.FromArgb(0, 57, 38, 76);
            AcadColorPal[200] = Color.FromArgb(0, 191, 0, 255);
            AcadColorPal[201] = Color.FromArgb(0, 223, 127, 255);
            AcadColorPal[202] = Color.FromArgb(0, 153, 0, 204);
            AcadColorPal[203] = Color.FromArgb(0, 178, 102, 204);
            AcadColorPal[204] = Color.FromArgb(0, 114, 0, 153);
            AcadColorPal[205] = Color.FromArgb(0, 133, 76, 153);
            AcadColorPal[206] = Color.FromArgb(0, 95, 0, 127);
            AcadColorPal[207] = Color.FromArgb(0, 111, 63, 127);
            AcadColorPal[208] = Color.FromArgb(0, 57, 0, 76);
            AcadColorPal[209] = Color.FromArgb(0, 66, 38, 76);
            AcadColorPal[210] = Color.FromArgb(0, 255, 0, 255);
            AcadColorPal[211] = Color.FromArgb(0, 255, 127, 255);
            AcadColorPal[212] = Color.FromArgb(0, 204, 0, 204);
            AcadColorPal[213] = Color.FromArgb(0, 204, 102, 204);
            AcadColorPal[214] = Color.FromArgb(0, 153, 0, 153);
            AcadColorPal[215] = Color.FromArgb(0, 153, 76, 153);
            AcadColorPal[216] = Color.FromArgb(0, 127, 0, 127);
            AcadColorPal[217] = Color.FromArgb(0, 127, 63, 127);
            AcadColorPal[218] = Color.FromArgb(0, 76, 0, 76);
            AcadColorPal[219] = Color.FromArgb(0, 76, 38, 76);
            AcadColorPal[220] = Color.FromArgb(0, 255, 0, 191);
            AcadColorPal[221] = Color.FromArgb(0, 255, 127, 223);
            AcadColorPal[222] = Color.FromArgb(0, 204, 0, 153);
            AcadColorPal[223] = Color.FromArgb(0, 204, 102, 178);
            AcadColorPal[224] = Color.FromArgb(0, 153, 0, 114);
            AcadColorPal[225] = Color.FromArgb(0, 153, 76, 133);
            AcadColorPal[226] = Color.FromArgb(0, 127, 0, 95);
            AcadColorPal[227] = Color.FromArgb(0, 127, 63, 111);
            AcadColorPal[228] = Color.FromArgb(0, 76, 0, 57);
            AcadColorPal[229] = Color.FromArgb(0, 76, 38, 66);
            AcadColorPal[230] = Color.FromArgb(0, 255, 0, 127);
            AcadColorPal[231] = Color.FromArgb(0, 255, 127, 191);
            AcadColorPal[232] = Color.FromArgb(0, 204, 0, 102);
            AcadColorPal[233] = Color.FromArgb(0, 204, 102, 153);
            AcadColorPal[234] = Color.FromArgb(0, 153, 0, 76);
            AcadColorPal[235] = Color.FromArgb(0, 153, 76, 114);
            AcadColorPal[236] = Color.FromArgb(0, 127, 0, 63);
            AcadColorPal[237] = Color.FromArgb(0, 127, 63, 95);
            AcadColorPal[238] = Color.FromArgb(0, 76, 0, 38);
            AcadColorPal[239] = Color.FromArgb(0, 76, 38, 57);
            AcadColorPal[240] = Color.FromArgb(0, 255, 0, 63);
            AcadColorPal[241] = Color.FromArgb(0, 255, 127, 159);
            AcadColorPal[242] = Color.FromArgb(0, 204, 0, 51);
            AcadColorPal[243] = Color.FromArgb(0, 204, 102, 127);
            AcadColorPal[244] = Color.FromArgb(0, 153, 0, 38);
            AcadColorPal[245] = Color.FromArgb(0, 153, 76, 95);
            AcadColorPal[246] = Color.FromArgb(0, 127, 0, 31);
            AcadColorPal[247] = Color.FromArgb(0, 127, 63, 79);
            AcadColorPal[248] = Color.FromArgb(0, 76, 0, 19);
            AcadColorPal[249] = Color.FromArgb(0, 76, 38, 47);
            // Indices 250 to 255 form a grey ramp from black upward in even steps of about 45.
            AcadColorPal[250] = Color.FromArgb(0, 0, 0, 0);
            AcadColorPal[251] = Color.FromArgb(0, 45, 45, 45);
            AcadColorPal[252] = Color.FromArgb(0, 91, 91, 91);
            AcadColorPal[253] = Color.FromArgb(0, 137, 137, 137);
            AcadColorPal[254] = Color.FromArgb(0, 183, 183, 183);
            AcadColorPal[255] = Color.FromArgb(0, 229, 229, 229);
        }
    }
}
