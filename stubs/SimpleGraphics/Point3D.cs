// Stand-in for the SimpleGraphics library, which can't be had: only the Point3D that the 3D view keeps.
using System.Drawing;

namespace SimpleGraphics
{
	public struct Point3D
	{
		public float X;
		public float Y;
		public float Z;

		public static implicit operator Point3D(Point p)
		{
			Point3D point = new Point3D();
			point.X = p.X;
			point.Y = p.Y;
			return point;
		}
	}
}
