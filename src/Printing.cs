/*
 * Prints the layouts of a DWG, DWT or DXF drawing to a Windows printer by rendering them with the
 * Teigha graphics system into the printer's device context. doPrint checks the license, builds the
 * comment text and opens the drawing. It collects the layouts with the model layout first, then
 * for each chosen layout makes it current and calls doPrintNoShow, which applies the stored
 * printer settings and starts a PrintDocument. Each PrintPage event builds a fresh render device,
 * fits the view to the page at the chosen scale, renders, then draws the comment box. The
 * constructor loads settings from the current user's registry, mostly into static fields that
 * every instance shares.
 */
using Infralution.Licensing;
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Reflection;
using System.Threading;
using Teigha.Runtime;
using Teigha.Geometry;
using Teigha.DatabaseServices;
using Teigha.GraphicsSystem;
using Teigha.GraphicsInterface;

namespace AlriLia
{
    /// <summary>
    /// Owns one PrintDocument and the last render device it created, which Dispose releases. The
    /// static settings below are shared across instances, so the registry read in any constructor
    /// changes them for all.
    /// </summary>
    public class Printing : IDisposable
    {
        /// <summary>
        /// Handed unchanged to the license provider in doLicenseCheck, together with _licenseFile.
        /// </summary>
        private const string LICENSE_PARAMETERS = "<EncryptedLicenseParameters>\r\n\t  <ProductName>Amethyst DordaZa Ultra</ProductName>\r\n\t  <RSAKeyValue>\r\n\t    <Modulus>mF/vxllsmuqHs4UVPfsxrnnBimLerVuNOyHzAZ5h/yRjRpm2J3ZIVuIpu3m3GgQuhAWKv9D7um7hgtYKfq1ZcHlHWt0yS4RANe4fFEPVaiBCl6OFy/LU6QnySC4X0WvCSD9yQQd2EOR+Chh0Ez+Pvs3NX8skr6lC5AnH0WyEJ98=</Modulus>\r\n\t    <Exponent>AQAB</Exponent>\r\n\t  </RSAKeyValue>\r\n\t  <DesignSignature>hX15adGyPyRTPkAm24YeCrEVOzl36o1KF39jb8YXoGJXg4hXPTrq350gzTcCiD/bhHdLmul4p+0SJ4o87HfyvBjTKtEdUTqO0q8SiAfbl/VDyhfi7i77XadyINKi68zmua51+rf7vLG1bJrKMXz/wNNxCOiULoPmnrwHWBGpUQs=</DesignSignature>\r\n\t  <RuntimeSignature>Q492Q8GcTOXBLx/+8oFX5jQ0Kew3hw8BzaGSUdC1bOp8t+Yd3w+ERTa1SQ8r7qeIA9SeR2kVFIccL1nE/TXMiU7DSI4Hi346SzS0G25vuA/AzdGmOfimMAggSbgOYrxcQFdwuHp7AhmK1WMGWA/FpSZVLI4iTlMbuDGcgVe7yfE=</RuntimeSignature>\r\n\t  <KeyStrength>7</KeyStrength>\r\n\t</EncryptedLicenseParameters>";

        /// <summary>
        /// Path under HKEY_CURRENT_USER. The print settings live in its Print subkey, which the
        /// constructor reads and doSavePrintRegistry writes.
        /// </summary>
        static public string myRegKey = @"Software\PelteLio\DordaZa Ultra V1";

        /// <summary>
        /// Built from the common application data folder and passed to GetLicense with the
        /// parameters above.
        /// </summary>
        static string _licenseFile = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\CADesign\Licenses\DordaZaUltraV1.lic";
        /// <summary>
        /// Result of the last doLicenseCheck; null after a failed lookup.
        /// </summary>
        static EncryptedLicense _license;

        /// <summary>
        /// Created by initializePrinting on each page. The previous device is disposed before a new
        /// one is set up, and the last one is disposed in Dispose.
        /// </summary>
        Teigha.GraphicsSystem.LayoutHelperDevice hPrintDevice;

        // Here is where the page setup structure is defined
        struct PlotScaleSetting
        {
            /// <summary>
            /// m_dScaleFactor equals m_dRealWorldUnits divided by m_dDrawingUnits, and PrintPage
            /// uses it as paper millimetres per drawing unit. Rows are indexed by scaleIndex in the
            /// same order as pPlotScaleValues: row 9 is 1/4" = 1' 0", 1 to 48, factor 1/48, and row
            /// 2 is 1/128" = 1' 0", 1 to 1536. For row 1 PrintPage uses plottedUnits/drawingUnits
            /// instead, and with row 0 the view is fitted, so its factor does not set the field
            /// size.
            /// </summary>
            public double m_dRealWorldUnits;
            public double m_dDrawingUnits;
            public int m_ScaleType;
            public double m_dScaleFactor;
            public PlotScaleSetting(double dRealWorldUnits, double dDrawingUnits, int iScaleType, double dScaleFactor)
            {
                m_dRealWorldUnits = dRealWorldUnits;
                m_dDrawingUnits = dDrawingUnits;
                m_ScaleType = iScaleType;
                m_dScaleFactor = dScaleFactor;
            }
        };
        // Here are recent defined settings for a plot device
        static PlotScaleSetting[] plotScaleSetting = {
            new PlotScaleSetting( 1.0,1.0,0,1.0 ),
            new PlotScaleSetting( 1.0,1.0,1,1.0 ),
            new PlotScaleSetting( 1.0,1536.0,2,1.0/1536.0 ),
            new PlotScaleSetting( 1.0,768.0,3,1.0/768.0 ),
            new PlotScaleSetting( 1.0,384.0,4,1.0/384.0 ), 
            new PlotScaleSetting( 1.0,192.0,5,1.0/192.0 ), 
            new PlotScaleSetting( 1.0,128.0,6,1.0/128.0 ),
            new PlotScaleSetting( 1.0,96.0,7,1.0/96.0 ),
            new PlotScaleSetting( 1.0,64.0,8,1.0/64.0 ),
            new PlotScaleSetting( 1.0,48.0,9,1.0/48.0 ),
            new PlotScaleSetting( 1.0,32.0,10,1.0/32.0 ),
            new PlotScaleSetting( 1.0,24.0,11,1.0/24.0 ),
            new PlotScaleSetting( 1.0,16.0,12,1.0/16.0 ),
            new PlotScaleSetting( 1.0,12.0,13,1.0/12.0 ),
            new PlotScaleSetting( 1.0,4.0,14,1.0/4.0 ),
            new PlotScaleSetting( 1.0,2.0,15,1.0/2.0 ),
            new PlotScaleSetting( 1.0,1.0,16,1.0 ),
            new PlotScaleSetting( 1.0,1.0,17,1.0  ),
            new PlotScaleSetting( 1.0,2.0,18,1.0/2.0 ),
            new PlotScaleSetting( 1.0,4.0,19,1.0/4.0 ),
            new PlotScaleSetting( 1.0,8.0,20,1.0/8.0   ),
            new PlotScaleSetting( 1.0,10.0,21,1.0/10.0 ),
            new PlotScaleSetting( 1.0,16.0,22,1.0/16.0 ),
            new PlotScaleSetting( 1.0,20.0,23,1.0/20.0 ),
            new PlotScaleSetting( 1.0,30.0,24,1.0/30.0 ),
            new PlotScaleSetting( 1.0,40.0,25,1.0/40.0 ),
            new PlotScaleSetting( 1.0,50.0,26,1.0/50.0 ),
            new PlotScaleSetting( 1.0,100.0,27,1.0/100.0 ),
            new PlotScaleSetting( 2.0,1.0,28,2.0 ),
            new PlotScaleSetting( 4.0,1.0,29,4.0 ),
            new PlotScaleSetting( 8.0,1.0,30,8.0 ),
            new PlotScaleSetting( 10.0,1.0,31,10.0 ),
            new PlotScaleSetting( 100.0,1.0,32,100.0 ),
            new PlotScaleSetting( 1000.0,1.0,33,1000.0 )
        };

        // Here are the units that relates to the Plotted units
        struct unitsInfo
        {
            /// <summary>
            /// For inches this is 25.4, the millimetres in one inch; the other entries use 1.
            /// </summary>
            public double m_dScale;                 // this is the numerator for the units
            public string m_sName1;                 // Name of the units with 1
            public string m_sName2;                 // Name of the units with more than 1
            // This function returns the name based on the size given
            static public string getTextByValue(double dValue, unitsInfo pInfo)
            {
                // Magnitude at or below 1 picks the singular name: 0.5 and -1 give "inch", 2 gives
                // "inches".
                if (Math.Abs(dValue) <= 1.0)
                    return pInfo.m_sName1;
                else
                    return pInfo.m_sName2;
            }
            // this does the structure initialization
            public unitsInfo(double dScale, string sName1, string sName2)
            {
                m_dScale = dScale;
                m_sName1 = sName1;
                m_sName2 = sName2;
            }
        };
        // Here is where we define the current information
        static unitsInfo[] unitsScale = {
            new unitsInfo(25.4,"inch","inches"),
            new unitsInfo(1.0,"mm","mm"),
            new unitsInfo(1.0,"pixel","pixels"),
            new unitsInfo(1.0,"unit","units")
        };

        // This is where we store the scale names
        static string[] pPlotScaleValues ={
		    "Scaled to Fit",
		    "Custom",
		    "1/128\" = 1' 0\"",
		    "1/64\" = 1' 0\"",
		    "1/32\" = 1' 0\"",
		    "1/16\" = 1' 0\"",
		    "3/32\" = 1' 0\"",
		    "1/8\" = 1' 0\"",
		    "3/16\" = 1' 0\"",
		    "1/4\" = 1' 0\"",
		    "3/8\" = 1' 0\"",
		    "1/2\" = 1' 0\"",
		    "3/4\" = 1' 0\"",
		    "1\" = 1' 0\"",
		    "3\" = 1' 0\"",
		    "6\" = 1' 0\"",
		    "1' 0\" = 1' 0\"",
		    "1:1",
		    "1:2",
		    "1:4",
		    "1:8",
		    "1:10",
		    "1:16",
		    "1:20",
		    "1:30",
		    "1:40",
		    "1:50",
		    "1:100",
		    "2:1",
		    "4:1",
		    "8:1",
		    "10:1",
		    "100:1",
		    "1000:1" };        

        /// <summary>
        /// Each instance has its own PrintDocument, so its PrintPage handler fires for that
        /// instance.
        /// </summary>
        System.Drawing.Printing.PrintDocument prDoc;

        /// <summary>
        /// Holds a PlotType value as an int. doPrintNoShow overwrites it with Extents before every
        /// print, so a stored value never reaches PrintPage through doPrint.
        /// </summary>
        static int whatToPrint = 0;
        /// <summary>
        /// 0 light, 1 grey scale, 2 black, any other value light. Read only when no plot style
        /// table is used.
        /// </summary>
        static int selectedPrintPalette = 0;
        /// <summary>
        /// 0 wireframe, 1 hidden line, any other value wireframe. Applied only in model space, and
        /// replaced by Optimized2D when a plot style table is used.
        /// </summary>
        static int printRenderMode = 0;

        /// <summary>
        /// Margins in hundredths of an inch, copied to DefaultPageSettings.Margins before each
        /// print.
        /// </summary>
        int marginLeft;
        int marginRight;
        int marginTop;
        int marginBottom;
        /// <summary>
        /// Compared exactly with the printer's paper and source names. A name that matches nothing
        /// leaves the printer's default.
        /// </summary>
        string media = "";
        string mediaSource = "";
        /// <summary>
        /// Empty keeps the system default printer.
        /// </summary>
        string printerSelected = "";
        /// <summary>
        /// Cast to short for PrinterSettings.Copies.
        /// </summary>
        int numCopies = 1;
        bool printLandscape = true;
        /// <summary>
        /// When true, initializePrinting loads plotStyleTableName from the plot styles search path
        /// instead of choosing a palette.
        /// </summary>
        static bool usePlotStyleTable = false;
        static string plotStyleTableName = "";

        /// <summary>
        /// 0 fits the view to the content, 1 uses plottedUnits:drawingUnits, and 2 to 33 index
        /// plotScaleSetting and pPlotScaleValues.
        /// </summary>
        static int scaleIndex = 0;              // this the value which is the index to the scale selected
        /// <summary>
        /// Used for scaleIndex 1: PrintPage divides plotted by drawing units, so 1 and 50 give
        /// 0.02. If either value is not positive, it uses 1.
        /// </summary>
        static double plottedUnits = 1.0;       // this is the plotted units
        static double drawingUnits = 1.0;       // this is the drawing units 

        /// <summary>
        /// Set by doFileOpen; doPrint disposes it and clears it after printing.
        /// </summary>
        Database database = null;

        /// <summary>
        /// When true, GetPrintBounds returns the full margin bounds; when false, it subtracts the
        /// hard margins.
        /// </summary>
        static bool preview = false;

        /// <summary>
        /// Stored by doPrint for the file-name part of the comment.
        /// </summary>
        static string fileName = "";
        /// <summary>
        /// Position on a three by three grid: 0 to 2 top, 3 to 5 middle, 6 to 8 bottom, each left,
        /// centre, right. Any other value uses the top left.
        /// </summary>
        static int comPos = 0;
        /// <summary>
        /// ARGB value used to fill the box behind the white comment text.
        /// </summary>
        static int comCol = Color.Black.ToArgb();
        /// <summary>
        /// Flags for the file name, date and time, scale and custom text parts of
        /// formattedComments.
        /// </summary>
        static bool showFN = false;
        static bool showDT = false;
        static bool showSC = false;
        static bool showCL = false;
        static string comTxt = "";
        /// <summary>
        /// doFormatComments builds this once per doPrint, and every page of that run draws it, so
        /// the date and time are those at the start of the run.
        /// </summary>
        static string formattedComments = "";
        /// <summary>
        /// TmyLayout entries boxed in an ArrayList, model layout at index 0. doPrint chooses what
        /// to print by these indexes.
        /// </summary>
        ArrayList myLayouts = new ArrayList();
        string currentLayoutName = string.Empty;
        struct TmyLayout
        {
            public string Name;
            /// <summary>
            /// Dictionary id of the layout; doSwitchLayouts uses only Name.
            /// </summary>
            public ObjectId Lid;
        }

        /// <summary>
        /// Makes any later Dispose call do nothing.
        /// </summary>
        bool disposed = false;

        /// <summary>
        /// Creates a provider and reads the license on every call. A null license or any exception
        /// gives false, and doPrint then returns before opening anything.
        /// </summary>
        bool doLicenseCheck()
        {
            try
            {
                EncryptedLicenseProvider encryptedLicenseProvider = new EncryptedLicenseProvider();
                // The result is kept in the static _license as well as tested here.
                _license = encryptedLicenseProvider.GetLicense(LICENSE_PARAMETERS, _licenseFile);
                if (_license == null) return false;
                else return true;
            }
            catch
            {
                return false;
            };
        }

        /// <summary>
        /// Corners for PlotType.Window. When both X values are zero, PrintPage falls back to
        /// Display.
        /// </summary>
        Point3d winCorner1 = new Point3d();
        Point3d winCorner2 = new Point3d();

        /// <summary>
        /// Settings are read before the PrintDocument exists. The PrintPage handler is bound to
        /// this instance, so each Print call renders whatever layout is current at that moment.
        /// </summary>
        public Printing()
        {
            doReadPrintRegistry();
            prDoc = new System.Drawing.Printing.PrintDocument();
            prDoc.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(PrintPage);
        }
        public virtual void Dispose()
        {
            if (!disposed)
            {
                try
                {
                    // Each PrintPage releases the previous device, so only the last one is left
                    // to dispose here.
                    if (hPrintDevice != null) hPrintDevice.Dispose();
                    GC.SuppressFinalize(this);
                }
                finally
                {
                    // Set in finally, so a device dispose that throws still marks the object
                    // disposed and is not retried.
                    disposed = true;
                }
            }
        }

        //*********************************************************
        static void doFormatComments()
        {
            // Reset first, so a failure leaves an empty or partial string instead of the previous
            // run's text. An index past the scale names throws before anything is appended, which
            // leaves it empty.
            formattedComments = "";
            try
            {
                string sScale = "";
                // Example: scaleIndex 1 with plottedUnits 1 and drawingUnits 50 gives "Scale
                // 1:50", and scaleIndex 9 gives "Scale 1/4" = 1' 0"".
                switch (scaleIndex)
                {
                    case 0:
                        sScale = "Scaled to Fit";
                        break;
                    case 1:
                        sScale = "Scale " + plottedUnits.ToString() + ":" + drawingUnits.ToString();
                        break;
                    default:
                        sScale = "Scale " + pPlotScaleValues[scaleIndex];
                        break;
                }
                // The space is appended before GetFileName, so C:\a\b.dwg yields "b.dwg " with the
                // trailing separator kept.
                if (showFN == true)
                    formattedComments = formattedComments + Path.GetFileName(fileName + " ");
                // Date and time are read separately from DateTime.Now and use the current
                // culture's formats.
                if (showDT == true)
                    formattedComments = formattedComments + System.DateTime.Now.ToShortDateString() + " " + System.DateTime.Now.ToLongTimeString() + " ";
                if (showSC == true)
                    formattedComments = formattedComments + sScale;
                // The custom text goes on a new line; the other parts share the first line.
                if (showCL == true)
                    formattedComments = formattedComments + "\r\n" + comTxt;
            }
            catch { }
        }

        // Print Routines
        //*********************************************************
        void doReadPrintRegistry()
        {
            try
            {
                // OpenSubKey returns null when the key is missing, and then every field keeps its
                // default.
                RegistryKey regPrints = Registry.CurrentUser.OpenSubKey(myRegKey + "\\Print");
                if (regPrints != null)
                {
                    // Integers are stored as DWORDs and unboxed directly. A missing value unboxes
                    // null and throws, and the empty catch stops reading there. Fields read before
                    // that keep their new values.
                    whatToPrint = (int)regPrints.GetValue("What");
                    selectedPrintPalette = (int)regPrints.GetValue("Palette");
                    // Booleans and doubles go through Convert because SetValue stores them as
                    // strings, such as "True".
                    printLandscape = Convert.ToBoolean(regPrints.GetValue("Landscape"));
                    marginLeft = (int)regPrints.GetValue("MarginL");
                    marginRight = (int)regPrints.GetValue("MarginR");
                    marginTop = (int)regPrints.GetValue("MarginT");
                    marginBottom = (int)regPrints.GetValue("MarginB");
                    // ToString on a missing value throws, just like the casts above.
                    media = regPrints.GetValue("Media").ToString();
                    mediaSource = regPrints.GetValue("Source").ToString();
                    printerSelected = regPrints.GetValue("SelPrinter").ToString();
                    scaleIndex = (int)regPrints.GetValue("Scale");
                    plottedUnits = Convert.ToDouble(regPrints.GetValue("Pu"));
                    drawingUnits = Convert.ToDouble(regPrints.GetValue("Du"));
                    plotStyleTableName = regPrints.GetValue("DefPS").ToString();
                    usePlotStyleTable = Convert.ToBoolean(regPrints.GetValue("UsePS"));
                    numCopies = (int)regPrints.GetValue("Copies");
                    showFN = Convert.ToBoolean(regPrints.GetValue("showFN"));
                    showDT = Convert.ToBoolean(regPrints.GetValue("showDT"));
                    showSC = Convert.ToBoolean(regPrints.GetValue("showSC"));
                    showCL = Convert.ToBoolean(regPrints.GetValue("showCL"));
                    comTxt = regPrints.GetValue("comTxt").ToString();
                    comPos = (int)regPrints.GetValue("comPos");
                    comCol = (int)regPrints.GetValue("comCol");
                    regPrints.Close();
                }
            }
            catch { }
        }
        //*********************************************************
        void doSavePrintRegistry()
        {
            try
            {
                // CreateSubKey opens the key or creates it, so a save works even when nothing was
                // stored before.
                RegistryKey regPrints = Registry.CurrentUser.CreateSubKey(myRegKey + "\\Print");
                if (regPrints != null)
                {
                    regPrints.SetValue("What", whatToPrint);
                    regPrints.SetValue("Palette", selectedPrintPalette);
                    // Written as the string form of the bool, which doReadPrintRegistry converts
                    // back.
                    regPrints.SetValue("Landscape", printLandscape);
                    regPrints.SetValue("MarginL", marginLeft);
                    regPrints.SetValue("MarginR", marginRight);
                    regPrints.SetValue("MarginT", marginTop);
                    regPrints.SetValue("MarginB", marginBottom);
                    regPrints.SetValue("Media", media);
                    regPrints.SetValue("Source", mediaSource);
                    regPrints.SetValue("selPrinter", printerSelected);
                    regPrints.SetValue("Scale", scaleIndex);
                    regPrints.SetValue("Pu", plottedUnits);
                    regPrints.SetValue("Du", drawingUnits);
                    regPrints.SetValue("DefPS", plotStyleTableName);
                    regPrints.SetValue("UsePS", usePlotStyleTable);
                    regPrints.SetValue("Copies", numCopies);
                    regPrints.SetValue("showFN", showFN);
                    regPrints.SetValue("showDT", showDT);
                    regPrints.SetValue("showSC", showSC);
                    regPrints.SetValue("showCL", showCL);
                    regPrints.SetValue("comTxt", comTxt);
                    regPrints.SetValue("comPos", comPos);
                    regPrints.SetValue("comCol", comCol);
                    regPrints.Close();
                }
            }
            catch { }
        }
        //*********************************************************
        public bool doPrint(string fileName, int layouts)
        {
            // Selects the printing reaction
            // layouts 0 for the first layout
            // layouts 1 for all but the first layout, otherwise all
            try
            {
                // A failed check returns false with no message box.
                if (!doLicenseCheck())
                {
                    return false;
                }
                else
                {
                    // Set before doFormatComments, so the file-name part refers to this drawing.
                    Printing.fileName = fileName;
                    doFormatComments();
                    // Services lives for the whole run, and HostAppServ is made the current host
                    // services before any database is created.
                    using (Services services = new Services())
                    {
                        HostApplicationServices.Current = new HostAppServ(services);
                        // doFileOpen shows its own message box when reading fails, and returns
                        // false silently for an extension it does not handle.
                        bool opened = doFileOpen(fileName);
                        if (opened == true)
                        {
                            // doGetLayoutNames puts the model layout first. With Model, Layout1
                            // and Layout2, case 0 prints Model, case 1 prints Layout1 and Layout2,
                            // and any other value prints all three. An empty layout list makes
                            // case 0 throw, and the outer catch reports it.
                            switch (layouts)
                            {
                                case 0:
                                    doSwitchLayouts(0);
                                    doPrintNoShow();
                                    // Lets queued window messages run between pages.
                                    System.Windows.Forms.Application.DoEvents();
                                    break;
                                case 1:
                                    for (int i = 1; i < myLayouts.Count; i++)
                                    {
                                        doSwitchLayouts(i);
                                        doPrintNoShow();
                                        System.Windows.Forms.Application.DoEvents();
                                    }
                                    break;
                                default:
                                    for (int i = 0; i < myLayouts.Count; i++)
                                    {
                                        doSwitchLayouts(i);
                                        doPrintNoShow();
                                        System.Windows.Forms.Application.DoEvents();
                                    }
                                    break;
                            }
                        };
                        // The database is disposed, whether or not the file opened, and the
                        // reference dropped before Services is disposed at the end of the using
                        // block. A file that did not open prints nothing and returns false.
                        if (database != null) database.Dispose();
                        database = null;
                        if (opened == false) return false;
                    }
                };
                return true;
            }
            catch (System.Exception ex)
            {
                // An exception from opening, switching or printing ends the run here with a
                // message box and false.
                MessageBox.Show("Printing error.\n" + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        //*********************************************************
        bool doFileOpen(string fn)
        {
            try
            {
                // Surrounding spaces are removed before the extension is read.
                fn = fn.Trim();
                bool successful = false;
                // Created before the extension test, so doPrint has a database to dispose even
                // when the type is not handled.
                database = new Database(false, false);

                // The upper-cased comparison accepts .dwg, .Dwg and the like. Any other extension
                // leaves successful false and returns false without reading.
                string fileExtension = Path.GetExtension(fn).ToUpper();
                if (fileExtension == ".DWG" || fileExtension == ".DWT")
                {
                    // Read with read-and-share-all access and an empty password.
                    database.ReadDwgFile(fn, FileOpenMode.OpenForReadAndAllShare, false, "");
                    successful = true;
                }
                else if (fileExtension == ".DXF")
                {
                    database.DxfIn(fn, "");
                    successful = true;
                }
                if (successful)
                {
                    // Made the working database before the layout names are read and before
                    // LayoutManager is used.
                    HostApplicationServices.WorkingDatabase = database;
                    doGetLayoutNames();
                    return true;
                }
                else return false;
            }
            catch (System.Exception ex)
            {
                MessageBox.Show("File open error.\n" + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }
        //*********************************************************
		private void doGetLayoutNames()
        {
            try
            {
                // The layout dictionary is opened for reading and disposed once the names are
                // collected.
                using (DBDictionary layouts = (DBDictionary)database.LayoutDictionaryId.GetObject(OpenMode.ForRead))
                {
                    // Cleared so that a second open does not keep the previous drawing's layouts.
                    myLayouts.Clear();
                    // One struct is reused for every entry. ArrayList boxes a copy on each Insert
                    // or Add, so each entry stays distinct.
                    TmyLayout newLayout = new TmyLayout();
                    foreach (DBDictionaryEntry item in layouts)
                    {
                        newLayout.Lid = item.Value;
                        newLayout.Name = item.Key;
                        // The name is compared without regard to case. The model layout goes to
                        // index 0, and the others keep dictionary order after it.
                        if (item.Key.ToUpper() == "MODEL")
                            myLayouts.Insert(0, newLayout);
                        else
                            myLayouts.Add(newLayout);
                    }
                }
            }
            catch { }
        }
        //*********************************************************
        private string CurrentLayoutName
        {
            // Reads the name from LayoutManager.Current and disposes the manager after each
            // access.
            get
            {
                using (LayoutManager acLayoutMgr = LayoutManager.Current)
                {
                    return acLayoutMgr.CurrentLayout;
                }
            }
            set
            {
                using (LayoutManager acLayoutMgr = LayoutManager.Current)
                {
                    // This is how to change a layout.
                    acLayoutMgr.CurrentLayout = value;
                }
            }
        }
        //*********************************************************
		void doSwitchLayouts(int idx)
        { 
            // Set to this drawing again each time, before the current layout is changed.
            HostApplicationServices.WorkingDatabase = database;
            // The index must lie within myLayouts; an out-of-range value throws.
            CurrentLayoutName = ((TmyLayout)myLayouts[idx]).Name;
        }
        //*********************************************************
        void doPrintNoShow()
        {
            // Always prints the extents, overwriting whatever was stored.
            whatToPrint = (int)PlotType.Extents;
            // An empty name keeps the default printer; the paper and source are looked up by name
            // on the chosen printer.
            if (printerSelected != "") prDoc.PrinterSettings.PrinterName = printerSelected;
            // Copies is a short property, hence the cast.
            prDoc.PrinterSettings.Copies = (short)numCopies;
            // Each loop keeps the last match. When nothing matches, the printer's default paper or
            // source stays in place.
            foreach (PaperSize paperSize in prDoc.PrinterSettings.PaperSizes)
                if (paperSize.PaperName == media) prDoc.DefaultPageSettings.PaperSize = paperSize;
            foreach (PaperSource paperSource in prDoc.PrinterSettings.PaperSources)
                if (paperSource.SourceName == mediaSource) prDoc.DefaultPageSettings.PaperSource = paperSource;
            prDoc.DefaultPageSettings.Landscape = printLandscape;
            prDoc.DefaultPageSettings.Margins.Left = marginLeft;
            prDoc.DefaultPageSettings.Margins.Right = marginRight;
            prDoc.DefaultPageSettings.Margins.Top = marginTop;
            prDoc.DefaultPageSettings.Margins.Bottom = marginBottom;
            // Print blocks until the page is done and raises PrintPage on this instance, so the
            // layout is rendered before doPrint switches to the next one.
            prDoc.Print();
        }
        //*********************************************************
        private void initializePrinting()
        {
            // The working directory is set to the folder of the assembly containing
            // iDordaZaUtilities before the render module is loaded by its bare file name.
            string startPath = Assembly.GetAssembly(typeof(iDordaZaUtilities)).Location;
            string normalizedPath = Path.GetDirectoryName(startPath);
            Environment.CurrentDirectory = normalizedPath;
            // Waits one second and pumps messages on every page, before the module is loaded.
            Thread.Sleep(1000);
            System.Windows.Forms.Application.DoEvents();
            //
            // Load the image rendering module to use
            //
            using (GsModule hGsModule = (GsModule)SystemObjects.DynamicLinker.LoadModule("WinGDI.txv", false, true))
            {
                // Get the device - the default settings are all ok
                //
                using (Device hDevice = hGsModule.CreateDevice())
                {
                    //
                    // Customise the device properties - use Software HLR
                    //
                    using (Teigha.Runtime.Dictionary props = hDevice.Properties)
                    {
                        // Force software HLR
                        if (props.Contains("EnableSoftwareHLR"))
                            props.AtPut("EnableSoftwareHLR", new RxVariant(true));
                    }
                    // Setup the context
                    //
                    using (ContextForDbDatabase hContext = new ContextForDbDatabase(database))
                    {
                        // Plot generation is switched on for this context. The module, base device
                        // and context are disposed when this method returns, and only hPrintDevice
                        // is kept for PrintPage.
                        hContext.SetPlotGeneration(true);
                        hContext.UseGsModel = true;
                        // Create the context, releasing the previous page's device
                        //
                        if (hPrintDevice != null) hPrintDevice.Dispose();
                        // Wraps the base device with views for the database's active layout, which
                        // doSwitchLayouts chose before printing.
                        hPrintDevice = LayoutHelperDevice.SetupActiveLayoutViews(hDevice, hContext);
                        // Set default background
                        hPrintDevice.BackgroundColor = Color.FromArgb(0, 255, 255, 255);
                        // A white background with zero alpha, and the light palette as a default
                        // that the choices below may replace. The context's palette background is
                        // then matched to the device.
                        hPrintDevice.SetLogicalPalette(Teigha.GraphicsSystem.Device.LightPalette);
                        hContext.PaletteBackground = hPrintDevice.BackgroundColor;
                        //
                        // Then setup pen translation for CTB support
                        //
                        if (usePlotStyleTable)
                        {
                            // The table is looked up by name under the plot styles search path. If
                            // no file exists, nothing is loaded and no palette is set, so the
                            // light palette remains.
                            string szPltSetting = FileSearch.findFile("plot styles", plotStyleTableName);
                            if (File.Exists(szPltSetting))
                            {
                                using (FileStreamBuf cFileBuf = new FileStreamBuf(szPltSetting))
                                {
                                    hContext.LoadPlotStyleTable(cFileBuf);
                                }
                            }
                        }
                        else
                        {
                            // This sets up the pen colors
                            CADcolors myCol = new CADcolors();
                            // Without a plot style table the palette follows selectedPrintPalette;
                            // 0 and unknown values give the light palette.
                            switch (selectedPrintPalette)
                            {
                                case 0:
                                    hPrintDevice.SetLogicalPalette(Teigha.GraphicsSystem.Device.LightPalette);
                                    break;
                                case 1:
                                    hPrintDevice.SetLogicalPalette(myCol.GreyScalePalette);
                                    break;
                                case 2:
                                    hPrintDevice.SetLogicalPalette(myCol.BlackPalette);
                                    break;
                                default:
                                    hPrintDevice.SetLogicalPalette(Teigha.GraphicsSystem.Device.LightPalette);
                                    break;
                            }
                        }
                        // TileMode true means model space, where printRenderMode chooses the mode;
                        // paper layouts always start in wireframe.
                        if (database.TileMode)
                        {
                            switch (printRenderMode)
                            {
                                case 0:
                                    hPrintDevice.ActiveView.Mode = RenderMode.Wireframe;
                                    break;
                                case 1:
                                    hPrintDevice.ActiveView.Mode = RenderMode.HiddenLine;
                                    break;
                                default:
                                    hPrintDevice.ActiveView.Mode = RenderMode.Wireframe;
                                    break;
                            }
                        }
                        else
                        {
                            hPrintDevice.ActiveView.Mode = RenderMode.Wireframe;
                        }
                        // A plot style table replaces either choice with Optimized2D.
                        if (usePlotStyleTable == true)
                        {
                            hPrintDevice.ActiveView.Mode = RenderMode.Optimized2D;
                        }
                    }
                }
            }
        }
        //*********************************************************
        private Rectangle GetPrintBounds(PrintPageEventArgs e, bool preview)
        {
            // When in preview, OK to do max print bounds
            if (preview == true)
                return e.MarginBounds;
            // else get the bounds
            float hardMarginX = e.PageSettings.HardMarginX;
            // Hard margins are in hundredths of an inch, like MarginBounds. Width and height lose
            // 2.1 times each hard margin while Left and Top stay put; a hard margin of 25 takes 52
            // off.
            float hardMarginY = e.PageSettings.HardMarginY;
            Rectangle rc = e.MarginBounds;
            rc.Width -= (int)(hardMarginX * 2.1);
            rc.Height -= (int)(hardMarginY * 2.1);
            return rc;
        }
        
        //*********************************************************
        private void PrintPage(Object sender, PrintPageEventArgs ev)
        {
            // A new render device is built for every page, after the layout for this page has been
            // made current.
            initializePrinting();

            // Then get the printing values I need
            Rectangle prect = GetPrintBounds(ev, preview);

            // Set up the device, validate valid actiove viewport
            if (hPrintDevice != null)
            {
                // Model space takes the active viewport from Aux; paper space uses the database's
                // paper space viewport.
                ObjectId idViewport;

                if (database.TileMode)
                {
                    // Should use the currently active viewport here
                    idViewport = Aux.active_viewport_id(database);
                }
                else
                {
                    idViewport = database.PaperSpaceVportId;
                }

                // Opened for write and wrapped in AbstractViewportData to reach its GsView, which
                // SetView changes below.
                using (DBObject dbEnt = idViewport.GetObject(OpenMode.ForWrite))
                {
                    using (AbstractViewportData hViewport = new AbstractViewportData(dbEnt))
                    {
                        // Get view settings
                        Teigha.GraphicsSystem.View hView = hViewport.GsView;

                        // Compute conversion from logical coordinates (hundredths of an inch)
                        // to pixels:
                        double horzRes = ev.Graphics.DpiX;
                        double vertRes = ev.Graphics.DpiY;
                        double mmPerInch = 25.4;
                        // inch100 is 0.254 mm, one logical printer unit; 600 dpi gives about 23.6
                        // pixels per millimetre. Printer bounds multiplied by inch100 give
                        // millimetres, and millimetres multiplied by pixelsPerMm give device pixels.
                        double inch100 = mmPerInch / 100.0;
                        // At 600 dpi this is about 23.62.
                        double pixelsPerMmX = horzRes / mmPerInch;
                        double pixelsPerMmY = vertRes / mmPerInch;

                        // Get what to print
                        PlotType plotType = (PlotType)whatToPrint;

                        // Get scaling factor
                        double dScale = 1.0;

                        // Custom scale: plottedUnits 1 and drawingUnits 50 give 0.02. A zero or
                        // negative unit falls back to 1.
                        if (scaleIndex == 1)    // Scale is set to user specified
                        {
                            if (plottedUnits > 0.0 && drawingUnits > 0.0)
                            {
                                dScale = plottedUnits / drawingUnits;
                            }
                            else
                            {
                                dScale = 1.0;
                            }
                        }
                        else
                        {
                            // Every index other than 1 reads the table. An index outside 0 to 33
                            // throws out of Print and reaches doPrint's catch.
                            dScale = plotScaleSetting[scaleIndex].m_dScaleFactor;
                        }

                        // Get printing area
                        double dLeft = prect.Left * inch100;
                        // Bounds in hundredths of an inch become millimetres; a width of 1000
                        // gives 254.
                        double dWidth = prect.Width * inch100;
                        double dTop = prect.Top * inch100;
                        double dHeight = prect.Height * inch100;

                        // check for display mode or layout mode
                        bool isExtentsMode = plotType == PlotType.Display || plotType == PlotType.Layout;

                        Vector3d eyeVector;
                        Point3d viewCenter;
                        bool isViewPerspective;
                        double dViewHeight;
                        double dViewWidth;

                        // Display and Layout read the device's active view, while Extents and
                        // Window read the viewport's view. The chosen view supplies the target,
                        // field size, direction and transforms used below.
                        using (AbstractViewPE hViewPE = new AbstractViewPE(isExtentsMode ? hPrintDevice.ActiveView : hView))
                        {
                            // Read viewport data
                            viewCenter = hViewPE.Target;
                            Point3d viewTarget = hViewPE.Target;
                            isViewPerspective = hViewPE.IsPerspective;
                            dViewHeight = hViewPE.FieldHeight;
                            dViewWidth = hViewPE.FieldWidth;
                            eyeVector = hViewPE.Direction;
                            Vector3d upVector = hViewPE.UpVector;
                            Matrix3d eyeToWorld = hViewPE.EyeToWorld;
                            Matrix3d worldToEye = hViewPE.WorldToEye;

                            // Starts from the current field size, which Extents keeps when no
                            // extents are found.
                            double dViewFieldWidth = dViewWidth;
                            double dViewFieldHeight = dViewHeight;

                            // Fall back to display when no window is set
                            if (plotType == PlotType.Window && winCorner1.X == 0.0 && winCorner2.X == 0.0)
                            {
                                plotType = PlotType.Display;
                            }

                            // Transform view settings for current settings
                            switch (plotType)
                            {
                                // Display keeps the target. With scaleIndex 0 it keeps the current
                                // field size; otherwise the paper size is divided by the scale.
                                case PlotType.Display:
                                    viewCenter = viewTarget;
                                    if (scaleIndex == 0)
                                    {
                                        dViewFieldWidth = dViewWidth;
                                        dViewFieldHeight = dViewHeight;
                                    }
                                    else
                                    {
                                        // The paper size is in millimetres and is divided by the
                                        // scale to get drawing units. For example, width 200 and
                                        // scale 1/48 gives 9600.
                                        dViewFieldWidth = dWidth / dScale;
                                        dViewFieldHeight = dHeight / dScale;
                                    }
                                    break;
                                case PlotType.Extents:
                                    {
                                        BoundBlock3d regionExtents = new BoundBlock3d();

                                        // The box is filled in eye coordinates. It is moved to
                                        // world space to find the centre, then back to eye space
                                        // to measure width and height.
                                        if (hViewPE.GetViewExtents(regionExtents))
                                        {
                                            regionExtents.TransformBy(eyeToWorld);
                                            // Midpoint of the world box: min (0,0,0) and max
                                            // (100,50,0) give (50,25,0).
                                            viewCenter = (regionExtents.GetMinimumPoint() + regionExtents.GetMaximumPoint().GetAsVector()) * 0.5;
                                            regionExtents.TransformBy(worldToEye);
                                            if (scaleIndex == 0)
                                            {
                                                // With fit scaling the field equals the size of the
                                                // extents. With a fixed scale the paper decides the
                                                // field, so content larger than the page falls
                                                // outside it.
                                                dViewFieldWidth = Math.Abs(regionExtents.GetMaximumPoint().X - regionExtents.GetMinimumPoint().X);
                                                dViewFieldHeight = Math.Abs(regionExtents.GetMaximumPoint().Y - regionExtents.GetMinimumPoint().Y);
                                            }
                                            else
                                            {
                                                dViewFieldWidth = dWidth / dScale;
                                                dViewFieldHeight = dHeight / dScale;
                                            }
                                        }
                                    }
                                    break;
                                // Window centres on the midpoint of the two corners, and fit
                                // scaling uses their X and Y spans.
                                case PlotType.Window:
                                    Point3d midPoint = new Point3d((winCorner1.X + winCorner2.X) * 0.5, (winCorner1.Y + winCorner2.Y) * 0.5, (winCorner1.Z + winCorner2.Z) * 0.5);
                                    viewCenter = midPoint;
                                    if (scaleIndex == 0)
                                    {
                                        dViewFieldWidth = Math.Abs(winCorner1.X - winCorner2.X);
                                        dViewFieldHeight = Math.Abs(winCorner1.Y - winCorner2.Y);
                                    }
                                    else
                                    {
                                        dViewFieldWidth = dWidth / dScale;
                                        dViewFieldHeight = dHeight / dScale;
                                    }
                                    break;
                            }

                            // Add a small border
                            dViewFieldWidth *= 1.01;
                            // Both sizes grow by one percent, so a field 9600 wide becomes 9696.
                            dViewFieldHeight *= 1.01;

                            // The camera sits one direction vector away from the centre and looks
                            // at it. The projection follows the view's perspective flag.
                            hView.SetView(viewCenter + eyeVector, viewCenter, upVector, dViewFieldWidth, dViewFieldHeight, isViewPerspective ? Projection.Perspective : Projection.Parallel);
                        }

                        // Setup rectangle on screen of the image to render
                        int x = (int)(dLeft * pixelsPerMmX);
                        // Millimetres times pixels per millimetre give device pixels: 254 mm at
                        // 600 dpi gives 6000.
                        int width = (int)(dWidth * pixelsPerMmX);
                        int y = (int)(dTop * pixelsPerMmY);
                        int height = (int)(dHeight * pixelsPerMmY);
                        Rectangle rect = new Rectangle(x, y, width, height);
                        // OnSize gives the device the target rectangle before it renders.
                        hPrintDevice.OnSize(rect);

                        // Assign the printer device context to the device
                        if (hPrintDevice.UnderlyingDevice.Properties.Contains("WindowHDC"))
                        {
                            // The printer HDC is passed as an int for Update to draw into. This
                            // happens only when the device exposes a WindowHDC property.
                            hPrintDevice.UnderlyingDevice.Properties.AtPut("WindowHDC", new RxVariant((int)ev.Graphics.GetHdc()));
                        }
                        // Update the device
                        hPrintDevice.Update();
                        // Released before any further Graphics call, because GDI+ refuses drawing
                        // while the HDC is held. doPrintComments draws through Graphics and so
                        // must come after this.
                        ev.Graphics.ReleaseHdc();
                        
                        // Print the comments
                        doPrintComments(ev);
                        // Clip bimaps to current printing area
                        ev.Graphics.Clip = new System.Drawing.Region(prect);
                    }
                }
            }
        } 
        //*********************************************************
        private void doPrintComments(PrintPageEventArgs ev)
        {
            // Any exception while measuring or drawing is swallowed, so the page still prints
            // without the comment.
            try
            {
                // Recomputes the same bounds PrintPage used, from the same preview flag.
                Rectangle prect = GetPrintBounds(ev, preview);
                // Size 11 is in pixel units, and Verdana is requested by name.
                using (Font fnt = new Font("Verdana", 11, GraphicsUnit.Pixel))
                {
                    float pX = 0, pY = 0;
                    Color pC = Color.FromArgb(comCol);
                    // The measured size sets the box, including the second line when custom text
                    // is shown.
                    SizeF commentSize = ev.Graphics.MeasureString(formattedComments, fnt);
                    // Horizontally, left uses prect.Left, centre half the spare width and right
                    // the width minus the text; vertically Top and Height work the same way. With
                    // a width of 800 and text 200 wide, the centre position is 300.
                    switch (comPos)
                    {
                        case 0:
                            pX = prect.Left;
                            pY = prect.Top;
                            break;
                        case 1:
                            pX = (prect.Width - commentSize.Width) / 2;
                            pY = prect.Top;
                            break;
                        case 2:
                            pX = prect.Width - commentSize.Width;
                            pY = prect.Top;
                            break;
                        case 3:
                            pX = prect.Left;
                            pY = (prect.Height - commentSize.Height) / 2;
                            break;
                        case 4:
                            pX = (prect.Width - commentSize.Width) / 2;
                            pY = (prect.Height - commentSize.Height) / 2;
                            break;
                        case 5:
                            pX = prect.Width - commentSize.Width;
                            pY = (prect.Height - commentSize.Height) / 2;
                            break;
                        case 6:
                            pX = prect.Left;
                            pY = prect.Height - commentSize.Height;
                            break;
                        case 7:
                            pX = (prect.Width - commentSize.Width) / 2;
                            pY = prect.Height - commentSize.Height;
                            break;
                        case 8:
                            pX = prect.Width - commentSize.Width;
                            pY = prect.Height - commentSize.Height;
                            break;
                        default:
                            pX = prect.Left;
                            pY = prect.Top;
                            break;
                    }
                    // The box is filled with comCol first, then the text is drawn over it in
                    // white.
                    using (SolidBrush brush = new SolidBrush(pC))
                        ev.Graphics.FillRectangle(brush, pX, pY, commentSize.Width, commentSize.Height);
                    ev.Graphics.DrawString(formattedComments, fnt, Brushes.White, pX, pY);
                }
            }
            catch { }
        }
    }
}
