using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Microsoft.Win32;
using Teigha.DatabaseServices;
using Teigha.Geometry;
using Teigha.GraphicsSystem;
using Teigha.Runtime;
using Xunit;

// Printing keeps its settings, its PrintDocument and the working database in static fields.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AlriLia.Tests
{
    /// <summary>
    /// Printing's settings, licence, layouts, view fitting and stamp. The licence stays in force,
    /// so the prints start where doPrint goes on after it, through its own private steps; each
    /// page goes to the default printer (the CUPS PDF queue).
    /// </summary>
    public class PrintingTests : IDisposable
    {
        const string PrintKey = @"Software\PelteLio\DordaZa Ultra V1\Print";
        const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own drawing file under
        /// a fresh GUID name.
        /// </summary>
        readonly string drawing = Path.Combine(Path.GetTempPath(), "alrilia-test-" + Guid.NewGuid().ToString("N") + ".dxf");

        /// <summary>
        /// What the device and the page held when one page printed.
        /// </summary>
        class Page
        {
            public string Layout;
            public Color[] Palette;
            public RenderMode Mode;
            public string PlotStyleTable;
            public Point3d Target;
            public double FieldWidth;
            public double FieldHeight;
            /// <summary>
            /// Bounds is what GetPrintBounds returns for the page when its second argument is
            /// false; the scale tests size the expected field from it.
            /// </summary>
            public Rectangle Bounds;
            public PageSettings Settings;
        }

        /// <summary>
        /// Model spans -10..110 by -20..80, so its centre is (50, 30) and its size 120 by 100. Plan
        /// spans 0..400 by 0..300, with centre (200, 150). Detail's minimum lies above its maximum,
        /// so the stub's Layout sets HasExtents false.
        /// </summary>
        public PrintingTests()
        {
            // Model is not first in the file; Detail is empty, so it has no extents.
            File.WriteAllText(drawing, Drawing(
                Layout("Plan", "0", "0", "400", "300"),
                Layout("Model", "-10", "-20", "110", "80"),
                Layout("Detail", "1e20", "1e20", "-1e20", "-1e20")));
        }

        public void Dispose()
        {
            Registry.CurrentUser.DeleteSubKeyTree(PrintKey, false);
            File.Delete(drawing);
        }

        static string Layout(string name, string minX, string minY, string maxX, string maxY)
        {
            // The AcDbPlotSettings part has its own group 1 page setup name, which the stub's
            // DxfIn skips because it reads group 1 only after subclass AcDbLayout; both Z extents
            // are 0.
            return string.Join("\n", "0", "LAYOUT", "100", "AcDbPlotSettings", "1", "Page setup", "100", "AcDbLayout",
                "1", name, "14", minX, "24", minY, "34", "0", "15", maxX, "25", maxY, "35", "0");
        }

        static string Drawing(params string[] layouts)
        {
            // The file ends with the pair 0 and EOF and has an even number of lines, as the stub's
            // DxfIn demands; the trailing newline adds no empty line to File.ReadAllLines.
            return string.Join("\n", "0", "SECTION", "2", "OBJECTS", string.Join("\n", layouts), "0", "ENDSEC", "0", "EOF") + "\n";
        }

        static void WriteSettings(int palette = 0, int scale = 0, double pu = 1, double du = 1, bool landscape = true, int margin = 0, string plotStyle = "", int copies = 1, string media = "")
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(PrintKey))
            {
                // SetValue stores the int values as DWORD and the bool and double values as their
                // text. UsePS is true only when a plot style name is given.
                object[] values = { "What", 0, "Palette", palette, "Landscape", landscape, "MarginL", margin, "MarginR", margin,
                    "MarginT", margin, "MarginB", margin, "Media", media, "Source", "", "SelPrinter", "", "Scale", scale,
                    "Pu", pu, "Du", du, "DefPS", plotStyle, "UsePS", plotStyle != "", "Copies", copies, "showFN", true,
                    "showDT", false, "showSC", true, "showCL", true, "comTxt", "Rev A", "comPos", 4, "comCol", Color.Navy.ToArgb() };
                for (int i = 0; i < values.Length; i += 2)
                    key.SetValue((string)values[i], values[i + 1]);
            }
        }

        static object Call(Printing printing, string method, params object[] arguments)
        {
            // Hidden covers static members too, so a null printing reaches statics. An unknown
            // name makes GetMethod return null and the call throw, and exceptions raised inside
            // arrive wrapped in TargetInvocationException.
            return typeof(Printing).GetMethod(method, Hidden).Invoke(printing, arguments);
        }

        static object Field(Printing printing, string name)
        {
            return typeof(Printing).GetField(name, Hidden).GetValue(printing);
        }

        /// <summary>
        /// Opens the drawing and prints the layouts at these indices, as doPrint does behind the
        /// licence check, and records every page.
        /// </summary>
        List<Page> Print(params int[] indices)
        {
            List<Page> pages = new List<Page>();
            using (Printing printing = new Printing())
            {
                ((PrintDocument)Field(printing, "prDoc")).PrintPage += (sender, ev) =>
                {
                    // The device is read inside the handler, at print time, so each record shows
                    // the device set up for the layout then being printed.
                    LayoutHelperDevice device = (LayoutHelperDevice)Field(printing, "hPrintDevice");
                    View view = device.ActiveView;
                    pages.Add(new Page
                    {
                        Layout = ((Layout)device.LayoutId.GetObject(OpenMode.ForRead)).LayoutName,
                        Palette = device.LogicalPalette,
                        Mode = view.Mode,
                        PlotStyleTable = device.Context.PlotStyleTableFile,
                        Target = view.Target,
                        FieldWidth = view.FieldWidth,
                        FieldHeight = view.FieldHeight,
                        Bounds = (Rectangle)Call(printing, "GetPrintBounds", ev, false),
                        Settings = ev.PageSettings
                    });
                };
                using (Services services = new Services())
                {
                    HostApplicationServices.Current = new HostAppServ(services);
                    Assert.True((bool)Call(printing, "doFileOpen", drawing));
                    foreach (int index in indices)
                    {
                        Call(printing, "doSwitchLayouts", index);
                        Call(printing, "doPrintNoShow");
                    }
                }
            }
            return pages;
        }

        [Fact]
        public void LicenceRefusesAndNothingPrints()
        {
            WriteSettings();
            int pages = 0;
            using (Printing printing = new Printing())
            {
                ((PrintDocument)Field(printing, "prDoc")).PrintPage += (sender, ev) => pages++;
                Assert.False(printing.doPrint(drawing, 2));
            }
            Assert.Equal(0, pages);
        }

        [Fact]
        public void PrintsOnePagePerLayoutWithModelFirst()
        {
            WriteSettings();
            // doPrint prints index 0 for layouts 0, 1 to the last for 1, and all of them otherwise.
            Assert.Equal(new[] { "Model", "Plan", "Detail" }, Print(0, 1, 2).Select(page => page.Layout));
        }

        [Fact]
        public void OnlyDrawingFilesOpen()
        {
            string text = Path.ChangeExtension(drawing, ".txt");
            File.Copy(drawing, text);
            try
            {
                // The copy keeps the DXF content, so the refusal comes from the .txt extension
                // alone.
                Assert.False((bool)Call(new Printing(), "doFileOpen", text));
            }
            finally
            {
                File.Delete(text);
            }
        }

        [Fact]
        public void RegistrySettingsReachThePage()
        {
            WriteSettings(palette: 1, landscape: false, margin: 40, copies: 2, media: "A5");
            Page page = Print(1).Single();
            Assert.False(page.Settings.Landscape);
            Assert.Equal(2, page.Settings.PrinterSettings.Copies);
            Assert.Equal("A5", page.Settings.PaperSize.PaperName);
            // PageSettings margins are in hundredths of an inch, so 40 means 0.4 inch on every
            // side.
            Assert.Equal(new Margins(40, 40, 40, 40), page.Settings.Margins);
            // Palette 1 gives a table equal in content to CADcolors' grey one; with no plot style
            // the view stays Wireframe.
            Assert.Equal(new CADcolors().GreyScalePalette, page.Palette);
            Assert.Equal(RenderMode.Wireframe, page.Mode);

            Registry.CurrentUser.DeleteSubKeyTree(PrintKey, false);
            page = Print(1).Single();
            Assert.True(page.Settings.Landscape);
            Assert.Equal(new Margins(0, 0, 0, 0), page.Settings.Margins);
        }

        [Fact]
        public void PaletteSettingChoosesTheDeviceColours()
        {
            WriteSettings(palette: 0);
            // Palette 0 and the unlisted 7 both give the device's own LightPalette instance, while
            // 2 gives a table equal to CADcolors' black one.
            Assert.Same(Device.LightPalette, Print(0).Single().Palette);
            WriteSettings(palette: 2);
            Assert.Equal(new CADcolors().BlackPalette, Print(0).Single().Palette);
            WriteSettings(palette: 7);
            Assert.Same(Device.LightPalette, Print(0).Single().Palette);
        }

        [Fact]
        public void ScaledToFitFramesTheLayoutExtents()
        {
            WriteSettings(scale: 0);
            Page model = Print(0).Single();
            // The target is Model's centre, (-10 + 110) / 2 = 50 and (-20 + 80) / 2 = 30, and the
            // field is the 120 by 100 extent enlarged by 1.01.
            Assert.Equal(new Point3d(50, 30, 0), model.Target);
            Assert.Equal(120 * 1.01, model.FieldWidth, 9);
            Assert.Equal(100 * 1.01, model.FieldHeight, 9);
        }

        [Fact]
        public void FixedAndCustomScalesSizeTheFieldFromThePage()
        {
            // The margins do not change the field: the scale holds on the printed area.
            WriteSettings(scale: 9, margin: 40);
            Page page = Print(1).Single();
            // 0.254 turns hundredths of an inch into millimetres, and 48 is the ratio that the
            // stamp test prints as 1/4" = 1' 0". For example, a width of 800 gives 800 * 0.254 *
            // 48 * 1.01 = 9851.136.
            Assert.Equal(page.Bounds.Width * 0.254 * 48 * 1.01, page.FieldWidth, 6);
            Assert.Equal(page.Bounds.Height * 0.254 * 48 * 1.01, page.FieldHeight, 6);
            Assert.Equal(new Point3d(200, 150, 0), page.Target);

            // With a custom scale of Pu 1 and Du 4, the field grows by a factor of 4.
            WriteSettings(scale: 1, pu: 1, du: 4);
            page = Print(1).Single();
            Assert.Equal(page.Bounds.Width * 0.254 * 4 * 1.01, page.FieldWidth, 6);

            // Pu 0 gives a factor of 1, so the field is plain page size rather than a failure.
            WriteSettings(scale: 1, pu: 0, du: 4);
            page = Print(1).Single();
            Assert.Equal(page.Bounds.Width * 0.254 * 1.01, page.FieldWidth, 6);
        }

        [Fact]
        public void PlotStyleTableBesideTheAssemblyGivesOptimized2D()
        {
            string folder = Path.Combine(Path.GetDirectoryName(typeof(Printing).Assembly.Location), "plot styles");
            string table = Path.Combine(folder, "monochrome.ctb");
            // The table file must exist because the stub's FileStreamBuf opens it. The folder is
            // removed afterwards so that other tests find no table.
            Directory.CreateDirectory(folder);
            File.WriteAllText(table, "plot style table");
            try
            {
                WriteSettings(palette: 1, plotStyle: "monochrome.ctb");
                Page page = Print(0).Single();
                Assert.Equal(table, page.PlotStyleTable);
                // With a plot style table the mode becomes Optimized2D, and the palette is the
                // device's LightPalette even though palette 1 was asked for.
                Assert.Equal(RenderMode.Optimized2D, page.Mode);
                Assert.Same(Device.LightPalette, page.Palette);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void StampHoldsThePartsItsFlagsName()
        {
            WriteSettings(scale: 9);
            // Printing is built after each WriteSettings, and the stamp that follows reflects
            // those settings; the instance itself is discarded.
            new Printing();
            // fileName is static, so it is set with a null target and stays in place for the
            // second stamp.
            typeof(Printing).GetField("fileName", Hidden).SetValue(null, "/drawings/plan.dxf");
            Call(null, "doFormatComments");
            // The stamp starts with the bare file name, shows no date, shows scale 9 as 1/4" = 1'
            // 0", and puts comTxt on a new line after CRLF.
            Assert.Equal("plan.dxf Scale 1/4\" = 1' 0\"\r\nRev A", Field(null, "formattedComments"));

            WriteSettings(scale: 1, pu: 1, du: 50);
            new Printing();
            Call(null, "doFormatComments");
            Assert.Equal("plan.dxf Scale 1:50\r\nRev A", Field(null, "formattedComments"));
        }
    }
}
