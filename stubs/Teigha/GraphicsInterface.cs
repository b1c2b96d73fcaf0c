// Stand-in for the Teigha (ODA) .NET SDK, namespace Teigha.GraphicsInterface: only the members
// that the AlriLia library calls.
using Teigha.DatabaseServices;
using Teigha.Geometry;
using Teigha.GraphicsSystem;
using Teigha.Runtime;

namespace Teigha.GraphicsInterface
{
    /// <summary>
    /// Gives the view of a viewport object.
    /// </summary>
    public class AbstractViewportData : RXObject
    {
        public View GsView { get; private set; }

        public AbstractViewportData(DBObject viewport)
        {
            GsView = ((Viewport)viewport).GsView;
        }
    }

    /// <summary>
    /// Reads a view's settings. Eye and world coordinates are the same in the stand-in.
    /// </summary>
    public class AbstractViewPE : RXObject
    {
        private readonly View view;

        public AbstractViewPE(View gsView)
        {
            view = gsView;
        }

        public Point3d Target
        {
            get { return view.Target; }
        }

        public bool IsPerspective
        {
            get { return view.Projection == Projection.Perspective; }
        }

        public double FieldWidth
        {
            get { return view.FieldWidth; }
        }

        public double FieldHeight
        {
            get { return view.FieldHeight; }
        }

        public Vector3d Direction
        {
            get { return view.Position - view.Target; }
        }

        public Vector3d UpVector
        {
            get { return view.UpVector; }
        }

        public Matrix3d EyeToWorld
        {
            get { return Matrix3d.Identity; }
        }

        public Matrix3d WorldToEye
        {
            get { return Matrix3d.Identity; }
        }

        /// <summary>
        /// Sets the box to the extents of the view's layout; false when the layout has none.
        /// </summary>
        public bool GetViewExtents(BoundBlock3d extents)
        {
            if (!view.Layout.HasExtents)
                return false;
            extents.Set(view.Layout.ExtentsMinimum, view.Layout.ExtentsMaximum);
            return true;
        }
    }
}
