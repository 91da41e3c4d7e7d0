/*
 * Geometry helpers that return point arrays for small glyphs (a tick, a cross, step arrows and
 * expand/collapse triangles), offset from a given origin. Callers turn the arrays into paths or
 * polygons.
 */
using System.Drawing;

namespace Rensato.Caldavio.Ui.Controls
{
    public class GraphicPathes
    {
        public static Point[] MakeCheckPoints(int top, int left)
        {
            Point[] retVal = new Point[3];
            // At top = left = 0 this gives (2, 8), (5, 10), (10, 3): a short stroke down, then a
            // longer one up to the right.
            retVal[0] = new Point(left + 2, top + 8);
            retVal[1] = new Point(left + 5, top + 10);
            retVal[2] = new Point(left + 10, top + 3);

            return retVal;
        }

        public static Point[] MakeClosePoints(int top, int left, int size)
        {
            Point[] retVal = new Point[4];
            // Points 0 to 1 and points 2 to 3 are the two diagonals of a size-by-size square
            // starting at (left, top).
            retVal[0] = new Point(left, top);
            retVal[1] = new Point(left + size, top + size);
            retVal[2] = new Point(left + size, top);
            retVal[3] = new Point(left, top + size);
            return retVal;
        }

        public static PointF[] MakeStepArrowPoints(RectangleF rectangle,bool isFirst)
        {
            // Half the height sets both how far the tip sticks out past Right and how deep the
            // left notch goes.
            float baseHeight = rectangle.Height / 2;

            if (isFirst == true)
            {
                PointF[] retVal = new PointF[5];
                retVal[0] = new PointF(rectangle.Left, rectangle.Top);
                retVal[1] = new PointF(rectangle.Right, rectangle.Top);
                retVal[2] = new PointF(rectangle.Right + baseHeight, rectangle.Top + baseHeight);
                retVal[3] = new PointF(rectangle.Right, rectangle.Bottom);
                retVal[4] = new PointF(rectangle.Left, rectangle.Bottom);

                return retVal;
            }

            else
            {
                // The sixth point cuts a notch into the left edge. For a 100 by 20 rectangle at
                // the origin, the tip is at (110, 10) and the notch at (10, 10).
                PointF[] retVal = new PointF[6];
                retVal[0] = new PointF(rectangle.Left, rectangle.Top);
                retVal[1] = new PointF(rectangle.Right, rectangle.Top);
                retVal[2] = new PointF(rectangle.Right + baseHeight, rectangle.Top + baseHeight);
                retVal[3] = new PointF(rectangle.Right, rectangle.Bottom);
                retVal[4] = new PointF(rectangle.Left, rectangle.Bottom);
                retVal[5] = new PointF(rectangle.Left + baseHeight, rectangle.Top + baseHeight);

                return retVal;
            }
        }

        public static Point[] ExpandedButtonPoints(int left, int top)
        {
            Point[] points = new Point[3];
            // A 7-by-7 right triangle with its right angle at the bottom-right corner.
            points[0] = new Point(left + 7, top);
            points[1] = new Point(left + 7, top + 7);
            points[2] = new Point(left, top + 7);
            return points;
        }

        public static Point[] CollapsedButtonPoints(int left, int top)
        {
            Point[] points = new Point[3];
            // A right-pointing triangle 4 pixels wide and 9 tall, with its tip at top + 4.
            points[0] = new Point(left, top);
            points[1] = new Point(left + 4, top + 4);
            points[2] = new Point(left, top + 9);
            return points;
        }
    }
}
