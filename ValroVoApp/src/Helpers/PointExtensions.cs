/*
 * Casts the receiver to Point, throwing if it is not one, and returns the Euclidean distance
 * between the two points.
 */
using System;
using System.Windows;

namespace ValroVo.App.Helpers
{
    public static class PointExtensions
    {
        public static double GetDistanceTo(this object s, Point p)
        {
            var sp = (Point)s;
            return Math.Sqrt(Math.Pow(sp.X - p.X, 2) + Math.Pow(sp.Y - p.Y, 2));
        }
    }
}
