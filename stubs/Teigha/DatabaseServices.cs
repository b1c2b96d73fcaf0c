// Stand-in for the Teigha (ODA) .NET SDK, namespace Teigha.DatabaseServices: only the members
// that the AlriLia library calls. Its database reads layout names and extents from a DXF text
// file; it cannot read DWG, and it holds no drawing entities.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Teigha.Geometry;
using Teigha.GraphicsSystem;
using Teigha.Runtime;

namespace Teigha.DatabaseServices
{
    public enum OpenMode
    {
        ForRead,
        ForWrite
    }

    public enum FileOpenMode
    {
        OpenForReadAndAllShare
    }

    public enum PlotType
    {
        Display = 0,
        Extents = 1,
        Limits = 2,
        View = 3,
        Window = 4,
        Layout = 5
    }

    /// <summary>
    /// Names an object of a database.
    /// </summary>
    public struct ObjectId
    {
        private readonly DBObject target;

        internal ObjectId(DBObject dbObject)
        {
            target = dbObject;
        }

        public DBObject GetObject(OpenMode mode)
        {
            return target;
        }
    }

    /// <summary>
    /// An object held in a database.
    /// </summary>
    public class DBObject : RXObject
    {
        internal ObjectId Id
        {
            get { return new ObjectId(this); }
        }
    }

    /// <summary>
    /// One entry of a DBDictionary.
    /// </summary>
    public struct DBDictionaryEntry
    {
        public string Key { get; private set; }
        public ObjectId Value { get; private set; }

        internal DBDictionaryEntry(string key, ObjectId value)
        {
            Key = key;
            Value = value;
        }
    }

    /// <summary>
    /// The layout dictionary: its entries are the database's layouts in the file's order.
    /// </summary>
    public class DBDictionary : DBObject
    {
        private readonly Database database;

        internal DBDictionary(Database owner)
        {
            database = owner;
        }

        public IEnumerator<DBDictionaryEntry> GetEnumerator()
        {
            foreach (Layout layout in database.Layouts)
                yield return new DBDictionaryEntry(layout.LayoutName, layout.Id);
        }
    }

    /// <summary>
    /// A layout: its name, its extents, and its one viewport.
    /// </summary>
    public class Layout : DBObject
    {
        public string LayoutName { get; private set; }
        internal bool HasExtents { get; private set; }
        internal Point3d ExtentsMinimum { get; private set; }
        internal Point3d ExtentsMaximum { get; private set; }
        internal Viewport Viewport { get; private set; }

        internal Layout(string name, Point3d minimum, Point3d maximum)
        {
            LayoutName = name;
            HasExtents = minimum.X <= maximum.X && minimum.Y <= maximum.Y && minimum.Z <= maximum.Z;
            ExtentsMinimum = minimum;
            ExtentsMaximum = maximum;
            Viewport = new Viewport(this);
        }
    }

    /// <summary>
    /// A layout's viewport, holding the one view that shows that layout.
    /// </summary>
    public class Viewport : DBObject
    {
        internal View GsView { get; private set; }

        internal Viewport(Layout layout)
        {
            GsView = new View(layout);
        }
    }

    /// <summary>
    /// A drawing database, filled by DxfIn.
    /// </summary>
    public class Database : DBObject
    {
        internal List<Layout> Layouts { get; private set; }
        internal Layout CurrentLayout { get; set; }
        private readonly DBDictionary layoutDictionary;
        private static readonly int[] ExtentsCodes = { 14, 24, 34, 15, 25, 35 };

        public Database(bool buildDefaultDrawing, bool noDocument)
        {
            Layouts = new List<Layout>();
            layoutDictionary = new DBDictionary(this);
        }

        public ObjectId LayoutDictionaryId
        {
            get { return layoutDictionary.Id; }
        }

        /// <summary>
        /// True while Model is the current layout.
        /// </summary>
        public bool TileMode
        {
            get { return CurrentLayout == ModelLayout; }
        }

        public ObjectId CurrentViewportTableRecordId
        {
            get { return ModelLayout.Viewport.Id; }
        }

        public ObjectId PaperSpaceVportId
        {
            get { return CurrentLayout.Viewport.Id; }
        }

        private Layout ModelLayout
        {
            get { return Layouts.Find(layout => string.Equals(layout.LayoutName, "Model", StringComparison.OrdinalIgnoreCase)); }
        }

        public void ReadDwgFile(string fileName, FileOpenMode mode, bool allowCPConversion, string password)
        {
            throw new NotSupportedException("DWG is a binary format that only the real Teigha SDK reads: " + fileName);
        }

        /// <summary>
        /// Reads the file's group code and value pairs and takes from each LAYOUT object its name
        /// (group 1 of the AcDbLayout part) and its extents (groups 14, 24, 34 and 15, 25, 35).
        /// </summary>
        public void DxfIn(string fileName, string logFilename)
        {
            string[] lines = File.ReadAllLines(fileName);
            if (lines.Length < 2 || lines.Length % 2 != 0)
                throw new InvalidDataException("Not a DXF file: " + fileName);
            string name = null, subclass = null;
            double[] extents = new double[6];
            for (int i = 0; i < lines.Length; i += 2)
            {
                int code;
                if (!int.TryParse(lines[i].Trim(), out code))
                    throw new InvalidDataException("Not a DXF file: " + fileName);
                string value = lines[i + 1].Trim();
                if (code == 0)
                {
                    if (name != null)
                        Layouts.Add(new Layout(name, new Point3d(extents[0], extents[1], extents[2]), new Point3d(extents[3], extents[4], extents[5])));
                    name = null;
                    subclass = value == "LAYOUT" ? "" : null;
                    extents = new double[6];
                }
                else if (subclass != null && code == 100)
                    subclass = value;
                else if (subclass == "AcDbLayout" && code == 1)
                    name = value;
                else if (subclass == "AcDbLayout" && Array.IndexOf(ExtentsCodes, code) >= 0)
                    extents[Array.IndexOf(ExtentsCodes, code)] = double.Parse(value, CultureInfo.InvariantCulture);
            }
            if (lines[lines.Length - 2].Trim() != "0" || lines[lines.Length - 1].Trim() != "EOF")
                throw new InvalidDataException("Not a DXF file: " + fileName);
            if (ModelLayout == null)
                // A minimum above the maximum: no extents.
                Layouts.Insert(0, new Layout("Model", new Point3d(1, 1, 1), new Point3d(0, 0, 0)));
            CurrentLayout = ModelLayout;
        }
    }

    /// <summary>
    /// The application's host services; the application derives its own from this class.
    /// </summary>
    public abstract class HostApplicationServices : RXObject
    {
        public static HostApplicationServices Current { get; set; }
        public static Database WorkingDatabase { get; set; }
    }

    /// <summary>
    /// Switches the working database's current layout.
    /// </summary>
    public class LayoutManager : RXObject
    {
        public static LayoutManager Current
        {
            get { return new LayoutManager(); }
        }

        public string CurrentLayout
        {
            get { return HostApplicationServices.WorkingDatabase.CurrentLayout.LayoutName; }
            set
            {
                Layout layout = HostApplicationServices.WorkingDatabase.Layouts.Find(candidate => candidate.LayoutName == value);
                if (layout == null)
                    throw new ArgumentException("No layout named " + value);
                HostApplicationServices.WorkingDatabase.CurrentLayout = layout;
            }
        }
    }
}
