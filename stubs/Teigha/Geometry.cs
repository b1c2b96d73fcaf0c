// Stand-in for the Teigha (ODA) .NET SDK, namespace Teigha.Geometry: only the members that the
// AlriLia library and the rest of the stand-in use.
using System;

namespace Teigha.Geometry
{
    /// <summary>
    /// A point in 3D space.
    /// </summary>
    public struct Point3d
    {
        public double X { get; private set; }
        public double Y { get; private set; }
        public double Z { get; private set; }

        public Point3d(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public Vector3d GetAsVector()
        {
            return new Vector3d(X, Y, Z);
        }

        public static Point3d operator +(Point3d point, Vector3d vector)
        {
            return new Point3d(point.X + vector.X, point.Y + vector.Y, point.Z + vector.Z);
        }

        public static Vector3d operator -(Point3d point, Point3d other)
        {
            return new Vector3d(point.X - other.X, point.Y - other.Y, point.Z - other.Z);
        }

        public static Point3d operator *(Point3d point, double factor)
        {
            return new Point3d(point.X * factor, point.Y * factor, point.Z * factor);
        }
    }

    /// <summary>
    /// A direction in 3D space.
    /// </summary>
    public struct Vector3d
    {
        public double X { get; private set; }
        public double Y { get; private set; }
        public double Z { get; private set; }

        public Vector3d(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }
    }

    /// <summary>
    /// An affine transformation: a 3 by 3 linear part in rows 0 to 2, columns 0 to 2, and a
    /// translation in column 3.
    /// </summary>
    public struct Matrix3d
    {
        private double[,] entries;

        public static Matrix3d Identity
        {
            get
            {
                Matrix3d matrix = new Matrix3d();
                matrix.entries = new double[3, 4] { { 1, 0, 0, 0 }, { 0, 1, 0, 0 }, { 0, 0, 1, 0 } };
                return matrix;
            }
        }

        internal Point3d Transform(Point3d point)
        {
            double[] result = new double[3];
            for (int row = 0; row < 3; row++)
                result[row] = entries[row, 0] * point.X + entries[row, 1] * point.Y + entries[row, 2] * point.Z + entries[row, 3];
            return new Point3d(result[0], result[1], result[2]);
        }
    }

    /// <summary>
    /// An axis-aligned box.
    /// </summary>
    public class BoundBlock3d
    {
        private Point3d minimum;
        private Point3d maximum;

        internal void Set(Point3d minimumPoint, Point3d maximumPoint)
        {
            minimum = minimumPoint;
            maximum = maximumPoint;
        }

        public Point3d GetMinimumPoint()
        {
            return minimum;
        }

        public Point3d GetMaximumPoint()
        {
            return maximum;
        }

        /// <summary>
        /// Transforms the eight corners and takes the box around them.
        /// </summary>
        public void TransformBy(Matrix3d transform)
        {
            double[] low = { double.MaxValue, double.MaxValue, double.MaxValue };
            double[] high = { double.MinValue, double.MinValue, double.MinValue };
            for (int corner = 0; corner < 8; corner++)
            {
                Point3d point = transform.Transform(new Point3d(
                    (corner & 1) == 0 ? minimum.X : maximum.X,
                    (corner & 2) == 0 ? minimum.Y : maximum.Y,
                    (corner & 4) == 0 ? minimum.Z : maximum.Z));
                double[] coordinates = { point.X, point.Y, point.Z };
                for (int axis = 0; axis < 3; axis++)
                {
                    low[axis] = Math.Min(low[axis], coordinates[axis]);
                    high[axis] = Math.Max(high[axis], coordinates[axis]);
                }
            }
            Set(new Point3d(low[0], low[1], low[2]), new Point3d(high[0], high[1], high[2]));
        }
    }
}
