/*
 * Models a 2D segment between two float points and answers geometric questions about it: slope,
 * length, angle in degrees, distance to a point, whether it crosses other segments, whether it
 * passes through a point and on which side of the line a point lies. Intersect, PassesThrough and
 * GetPosition all test containment through inRange, which widens each coordinate range by
 * CoordinateTolerance, and they treat slopes as equal within SlopeTolerance. The length-and-angle
 * constructor reads the sine and cosine left in Trigonometry's static fields. Equality ignores
 * endpoint order, and the hash keeps to that rule.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;

namespace AnalyticGeo
{
    public class Line
    {

        /// <summary>
        /// Delegates to the == operator, so two lines whose endpoints are swapped are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is Line && (Line)obj == this;
        }

        public override int GetHashCode()
        {
            // XOR gives the same result whatever the order of its operands, so lines that are
            // equal with swapped endpoints get the same hash.
            return p1.GetHashCode() ^ p2.GetHashCode();
        }

        public static bool operator ==(Line l1, Line l2)
        {
            // The casts to object stop this operator from calling itself; two nulls compare equal,
            // and a single null compares unequal.
            if ((object)l1 == null || (object)l2 == null)
                return (object)l1 == (object)l2;
            return l1.p1 == l2.p1 && l1.p2 == l2.p2 || l1.p2 == l2.p1 && l1.p1 == l2.p2;
        }

        public static bool operator !=(Line l1, Line l2)
        {
            return !(l1 == l2);
        }

        /// <summary>
        /// Added to each side of a coordinate range in inRange: for the range 2..5, values from
        /// 1.05 to 5.95 count as inside.
        /// </summary>
        const double CoordinateTolerance = 0.95;
        /// <summary>
        /// Callers add 0.0001 to this, so slopes within 0.1001 of each other are treated as the
        /// same.
        /// </summary>
        const double SlopeTolerance = 0.1;

        public enum Position { None, Through, Left, Right, Top, Bottom, TopLeft, TopRight, BottomLeft, BottomRight };

        PointF p1;
        PointF p2;

        public Line(PointF pp1, PointF pp2)
        {
            p1 = pp1;
            p2 = pp2;
        }

        public Line(PointF pp1, double L, int A)
        {
            p1 = pp1;
            // Sin and Cos return whatever the last SetAngle call stored, so this call must come
            // right before the two reads below. Example: A=90 and L=10 give p2 ≈ (p1.X, p1.Y +
            // 10).
            Trigonometry.SetAngle(A);
            p2.X = (float)(p1.X + L * Trigonometry.Cos);
            p2.Y = (float)(p1.Y + L * Trigonometry.Sin);
        }

        public double Slope
        {
            // This is double division: a vertical line gives positive or negative infinity, and
            // equal endpoints give NaN.
            get { return (double)(p2.Y - p1.Y) / (double)(p2.X - p1.X); }
        }

        public double Length
        {
            get
            {
                double x = p2.X - p1.X;
                double y = p2.Y - p1.Y;
                return Math.Sqrt(x * x + y * y);
            }
        }

        public double Angle
        {
            get
            {
                double xx = Math.Abs(p2.X - p1.X);
                double yy = Math.Abs(p2.Y - p1.Y);
                // The absolute deltas give a reference angle from 0 to 90 degrees, and the signed
                // deltas then pick the quadrant. Example: dx=-3 and dy=3 give 45, which the
                // second-quadrant branch turns into 135.
                double A = (xx == 0) ? (90) : (180 * Math.Atan(yy / xx) / Math.PI);
                xx = p2.X - p1.X;
                yy = p2.Y - p1.Y;

                // Axis-aligned lines get exact values; a zero-length line ends up at 90.
                if (xx == 0)
                    A = yy >= 0 ? 90 : 270;
                else if (yy == 0)
                    A = xx >= 0 ? 0 : 180;

                if (xx < 0 && yy > 0)
                    A = 180 - A;
                else if (xx < 0 && yy < 0)
                    A += 180;
                else if (xx > 0 && yy < 0)
                    A = 360 - A;

                return A;
            }
        }

        public double Distance(PointF p)
        {
            // A line of zero length falls back to the distance from its single point.
            if (Length == 0)
            {
                double dx = p.X - p1.X;
                double dy = p.Y - p1.Y;
                return Math.Sqrt(dx * dx + dy * dy);
            }

            double dx2 = p2.X - p1.X;
            double dy2 = p2.Y - p1.Y;

            // A vertical line gives the horizontal gap, so the slope below never divides by zero.
            if (dx2 == 0)
                return Math.Abs(p.X - p2.X);

            double m = dy2 / dx2;
            double c = p2.Y - m * p2.X;

            // Gives the perpendicular distance to the infinite line y = m x + c, not clamped to
            // the segment. Example: p1 (0,0), p2 (4,4) and p (0,2) give m=1, c=0 and a result of
            // 2/√2 ≈ 1.414.
            double d = Math.Abs(p.Y - c - m * p.X) / Math.Sqrt(m * m + 1);
            return d;
        }

        /// <summary>
        /// Returns true at the first line that crosses this one away from all four endpoints; an
        /// empty array gives false.
        /// </summary>
        public bool Intersect(Line[] lines)
        {
            double m1 = Slope, m2;
            for (int i = 0; i < lines.Length; i++)
            {
                m2 = lines[i].Slope;

                // Slopes that are nearly parallel are skipped, so crossings at shallow angles are
                // never reported.
                if (m1 == m2 ||
                    inRange(m2, m1 - 0.0001, m1 + 0.0001, SlopeTolerance))
                    continue;

                double X;

                // X comes from setting p1.Y + m1(X - p1.X) equal to the same form for the other
                // line; when a line is vertical, X is taken from its own X instead.
                if (double.IsInfinity(m1))
                    X = p1.X;
                else if (double.IsInfinity(m2))
                    X = lines[i].p1.X;
                else
                    X = (p1.Y - lines[i].p1.Y - m1 * p1.X + m2 * lines[i].p1.X) / (m2 - m1);

                double Y;

                // When this line is vertical, its own equation cannot give Y, so the other line's
                // equation is used.
                if (double.IsInfinity(m1))
                    Y = lines[i].p1.Y - m2 * (lines[i].p1.X - X);
                else
                    Y = p1.Y - m1 * (p1.X - X);

                // The crossing must lie inside both tolerant bounding boxes and outside the 0.95
                // box around each of the four endpoints, so segments that only touch at an end do
                // not count.
                if (inRange(X, p1.X, p2.X, CoordinateTolerance) &&
                    inRange(X, lines[i].p1.X, lines[i].p2.X, CoordinateTolerance) &&
                    inRange(Y, p1.Y, p2.Y, CoordinateTolerance) &&
                    inRange(Y, lines[i].p1.Y, lines[i].p2.Y, CoordinateTolerance) &&
                    (
                    !(inRange(X, p1.X, p1.X, CoordinateTolerance) && inRange(Y, p1.Y, p1.Y, CoordinateTolerance)) &&
                    !(inRange(X, p2.X, p2.X, CoordinateTolerance) && inRange(Y, p2.Y, p2.Y, CoordinateTolerance)) &&
                    !(inRange(X, lines[i].p1.X, lines[i].p1.X, CoordinateTolerance) && inRange(Y, lines[i].p1.Y, lines[i].p1.Y, CoordinateTolerance)) &&
                    !(inRange(X, lines[i].p2.X, lines[i].p2.X, CoordinateTolerance) && inRange(Y, lines[i].p2.Y, lines[i].p2.Y, CoordinateTolerance))
                    ))
                    return true;
            }
            return false;
        }

        public bool PassesThrough(PointF p)
        {
            bool isinrangeX = inRange(p.X, p1.X, p2.X, CoordinateTolerance);
            bool isinrangeY = inRange(p.Y, p1.Y, p2.Y, CoordinateTolerance);
            double m = new Line(p1, p).Slope;
            bool isContinuous = m == Slope || inRange(Slope, m - 0.0001, m + 0.0001, SlopeTolerance);
            // Exact endpoint matches are checked first because the slope from p1 to p1 is NaN.
            // Otherwise p must lie inside the tolerant box, and the slope from p1 to p must be
            // close to the line's slope.
            return p == p1 || p == p2 || (isContinuous && isinrangeX && isinrangeY);
        }

        public Position GetPosition(PointF p)
        {


            bool isinrangeX = inRange(p.X, p1.X, p2.X, CoordinateTolerance);
            bool isinrangeY = inRange(p.Y, p1.Y, p2.Y, CoordinateTolerance);
            double m = new Line(p1, p).Slope;
            bool isContinuous = m == Slope || inRange(Slope, m - 0.0001, m + 0.0001, SlopeTolerance);
            if (isContinuous && isinrangeX && isinrangeY)
                return Position.Through;

            // Bit 1 or 2 records whether the line's X at p.Y is less or greater than p.X. Bit 4 or
            // 8 records the same for the line's Y at p.X. Each pair of bits excludes the other, so
            // pos is one of 0, 1, 2, 4, 5, 6, 8, 9 or 10.
            byte pos = 0;

            double y;
            if (isinrangeX)
            {
                y = getY(p.X);
                pos |= ((y < p.Y) ? ((byte)4) : ((byte)8));
            }

            double x;
            if (isinrangeY)
            {
                x = getX(p.Y);
                pos |= ((x < p.X) ? ((byte)1) : ((byte)2));
            }


            // Indexed by pos: for example 4|2 = 6 gives TopRight, and 0, when p is outside both
            // ranges, gives None.
            Position[] order = { Position.None, Position.Left, Position.Right, Position.None, Position.Top, Position.TopLeft, Position.TopRight, Position.None, Position.Bottom, Position.BottomLeft, Position.BottomRight };

            return order[pos];
        }

        bool inRange(double x, double a, double b, double tolerate)
        {
            // high is the larger bound plus tolerate, and low = a + b - high is the smaller bound
            // minus tolerate, so a and b may be given in either order.
            double high = a > b ? a + tolerate : b + tolerate;
            double low = a + b - high;
            return x >= low && x <= high;
        }

        double getX(double Y)
        {
            // getX and getY are inverses of each other along the infinite line through p1 with
            // this Slope.
            return p1.X + (Y - p1.Y) / Slope;
        }

        double getY(double X)
        {
            return p1.Y + (X - p1.X) * Slope;
        }

        public Point P1
        {
            // The int cast truncates toward zero: 3.7 becomes 3 and -1.2 becomes -1.
            get { return new Point((int)(p1.X), (int)(p1.Y)); }
        }

        public PointF PrecisionP1
        {
            get { return p1; }
        }

        public Point P2
        {
            get { return new Point((int)(p2.X), (int)(p2.Y)); }
        }

        public PointF PrecisionP2
        {
            get { return p2; }
        }
    }
}
