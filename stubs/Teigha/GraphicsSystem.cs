// Stand-in for the Teigha (ODA) .NET SDK, namespace Teigha.GraphicsSystem: only the members that
// the AlriLia library calls. It is no renderer: the views keep what they are set to, and
// LayoutHelperDevice.Update draws nothing.
using System.Drawing;
using Teigha.DatabaseServices;
using Teigha.Geometry;
using Teigha.Runtime;

namespace Teigha.GraphicsSystem
{
    public enum RenderMode
    {
        Wireframe,
        HiddenLine,
        Optimized2D
    }

    public enum Projection
    {
        Parallel,
        Perspective
    }

    /// <summary>
    /// A graphics module, as the DynamicLinker loads it.
    /// </summary>
    public class GsModule : RXObject
    {
        public Device CreateDevice()
        {
            return new Device();
        }
    }

    /// <summary>
    /// A graphics device with its properties.
    /// </summary>
    public class Device : RXObject
    {
        public Teigha.Runtime.Dictionary Properties { get; } = new Teigha.Runtime.Dictionary("WindowHDC", "EnableSoftwareHLR");

        /// <summary>
        /// The colour table for a light background: indices 1 to 6 are the primary colours and 7
        /// is black. The stand-in draws nothing, so every other index is a plain grey.
        /// </summary>
        public static Color[] LightPalette { get; } = MakeLightPalette();

        private static Color[] MakeLightPalette()
        {
            Color[] palette = new Color[256];
            Color[] primaries = { Color.Red, Color.Yellow, Color.Lime, Color.Cyan, Color.Blue, Color.Magenta, Color.Black };
            for (int i = 0; i < 256; i++)
                palette[i] = i >= 1 && i <= 7 ? primaries[i - 1] : Color.Gray;
            return palette;
        }
    }

    /// <summary>
    /// The drawing context of one database.
    /// </summary>
    public class ContextForDbDatabase : RXObject
    {
        public Database Database { get; private set; }
        public bool PlotGeneration { get; private set; }
        public bool UseGsModel { get; set; }
        public Color PaletteBackground { get; set; }
        public string PlotStyleTableFile { get; private set; }

        public ContextForDbDatabase(Database database)
        {
            Database = database;
        }

        public void SetPlotGeneration(bool plotGeneration)
        {
            PlotGeneration = plotGeneration;
        }

        public void LoadPlotStyleTable(FileStreamBuf plotStyleTable)
        {
            PlotStyleTableFile = plotStyleTable.FileName;
        }
    }

    /// <summary>
    /// A device set up to show the current layout of a context's database.
    /// </summary>
    public class LayoutHelperDevice : RXObject
    {
        public ObjectId LayoutId { get; private set; }
        public View ActiveView { get; private set; }
        public Device UnderlyingDevice { get; private set; }
        public ContextForDbDatabase Context { get; private set; }
        public Color BackgroundColor { get; set; }
        public Color[] LogicalPalette { get; private set; }
        public Rectangle OutputRectangle { get; private set; }

        public static LayoutHelperDevice SetupActiveLayoutViews(Device device, ContextForDbDatabase context)
        {
            Layout layout = context.Database.CurrentLayout;
            LayoutHelperDevice helper = new LayoutHelperDevice();
            helper.LayoutId = layout.Id;
            helper.ActiveView = layout.Viewport.GsView;
            helper.UnderlyingDevice = device;
            helper.Context = context;
            return helper;
        }

        public void SetLogicalPalette(Color[] palette)
        {
            LogicalPalette = palette;
        }

        public void OnSize(Rectangle outputRectangle)
        {
            OutputRectangle = outputRectangle;
        }

        /// <summary>
        /// The real SDK renders into the WindowHDC here; the stand-in draws nothing.
        /// </summary>
        public void Update()
        {
        }
    }

    /// <summary>
    /// The view of one layout's viewport. A new one is a plan view centred on the layout's
    /// extents, with their width and height as its field (1 by 1 at the origin without extents).
    /// </summary>
    public class View : RXObject
    {
        public RenderMode Mode { get; set; }
        public Point3d Position { get; private set; }
        public Point3d Target { get; private set; }
        public Vector3d UpVector { get; private set; }
        public double FieldWidth { get; private set; }
        public double FieldHeight { get; private set; }
        public Projection Projection { get; private set; }
        internal Layout Layout { get; private set; }

        internal View(Layout layout)
        {
            Layout = layout;
            Point3d minimum = layout.HasExtents ? layout.ExtentsMinimum : new Point3d(-0.5, -0.5, 0);
            Point3d maximum = layout.HasExtents ? layout.ExtentsMaximum : new Point3d(0.5, 0.5, 0);
            Point3d target = (minimum + maximum.GetAsVector()) * 0.5;
            SetView(target + new Vector3d(0, 0, 1), target, new Vector3d(0, 1, 0), maximum.X - minimum.X, maximum.Y - minimum.Y, Projection.Parallel);
        }

        public void SetView(Point3d position, Point3d target, Vector3d upVector, double fieldWidth, double fieldHeight, Projection projection)
        {
            Position = position;
            Target = target;
            UpVector = upVector;
            FieldWidth = fieldWidth;
            FieldHeight = fieldHeight;
            Projection = projection;
        }
    }
}
