/*
 * Models a single-sash hinged window. Like the single-leaf door, it has a hinge flag that decides
 * whether the dotted swing edge starts at P1 or P2, and a width-by-width swing square used for hit
 * testing and boundaries. The hinge flag is copied, and in the text form it is appended after the
 * window's sill. In 3D it draws three stacked quads along the wall line: wall below the sill, the
 * pane, and wall above it up to the room height. Flip swaps the hinge side and refreshes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using CsGL.OpenGL;
using AnalyticGeo;

namespace RoomAndRoomItems
{
	public class Window1Wing : Window
	{
		/// <summary>
		/// True draws the swing edge from P1 to P4, and false draws it from P2 to P3.
		/// </summary>
		private bool HingeFromP1;

		public Window1Wing()
		{
			// Color, height and sill come from the Window constructor, which runs first.
			this.HingeFromP1 = true;
		}

		protected override void CopyTo(RoomItem dest)
		{
			base.CopyTo(dest);
			// Window.CopyTo has already copied the sill, and the hinge is copied only when the
			// target is another Window1Wing.
			if (dest is Window1Wing)
			{
				((Window1Wing)dest).HingeFromP1 = this.HingeFromP1;
			}
		}

		public override string ToString()
		{
			// The full tail looks like "...|50|True": first the sill from Window, then the hinge.
			return base.ToString() + "|" + this.HingeFromP1.ToString();
		}

		protected override bool FromString(string itemData)
		{
			// This peels the hinge off the end, and the remaining "...|50" goes to
			// Window.FromString, which peels off the sill in turn.
			int idx = itemData.LastIndexOf("|");
			if (!base.FromString(itemData.Substring(0, idx)))
			{
				return false;
			}
			try
			{
				this.HingeFromP1 = Convert.ToBoolean(itemData.Substring(idx + 1));
			}
			catch
			{
				return false;
			}
			return true;
		}

		protected override void __Draw2D(System.Drawing.Graphics g)
		{
			Pen pen = new Pen(this.Color, 1f);
			Point point = new Point(0, 0);
			if (this.HingeFromP1)
			{
				g.DrawLine(pen, this.P1, this.P2);
				// The handle outlines below are dotted as well.
				pen.DashStyle = DashStyle.Dot;
				g.DrawLine(pen, this.P1, this.P4);
				point = this.P4;
			}
			else
			{
				g.DrawLine(pen, this.P1, this.P2);
				pen.DashStyle = DashStyle.Dot;
				g.DrawLine(pen, this.P2, this.P3);
				point = this.P3;
			}
			// A selected window gets filled handles at the wall ends and an outlined one at the
			// swing corner; an unselected window gets outlines at all three.
			if (this.Selected)
			{
				g.FillRectangle(Brushes.Black, this.P1.X - 3, this.P1.Y - 3, 7, 7);
				g.FillRectangle(Brushes.Black, this.P2.X - 3, this.P2.Y - 3, 7, 7);
				g.DrawRectangle(pen, point.X - 3, point.Y - 3, 6, 6);
				pen.Dispose();
				return;
			}
			g.DrawRectangle(pen, this.P1.X - 3, this.P1.Y - 3, 6, 6);
			g.DrawRectangle(pen, this.P2.X - 3, this.P2.Y - 3, 6, 6);
			g.DrawRectangle(pen, point.X - 3, point.Y - 3, 6, 6);
			pen.Dispose();
		}

		protected override void __Draw3D()
		{
			double x1 = (this.P1.X - 222) / 200.0;
			double y1 = (this.P1.Y - 197) / 200.0;
			double x2 = (this.P2.X - 222) / 200.0;
			double y2 = (this.P2.Y - 197) / 200.0;
			double h = this.height / 200.0;
			// With the default sill 50 and height 100, dist = 0.25 and h = 0.5, so the pane spans
			// GL heights 0.25 to 0.75.
			double dist = this.distanceFromFloor / 200.0;
			// The pane quad uses texture[1] and is tinted by Color.
			CsGL.OpenGL.OpenGL.glBindTexture(OpenGL.GL_TEXTURE_2D, RoomItem.parent.glc.view.texture[1]);
			CsGL.OpenGL.OpenGL.glColor3f(this.Color.R / 255f, this.Color.G / 255f, this.Color.B / 255f);
			CsGL.OpenGL.OpenGL.glBegin(OpenGL.GL_POLYGON);
			CsGL.OpenGL.OpenGL.glTexCoord2f(0f, 0f);
			CsGL.OpenGL.OpenGL.glVertex3f((float)x1, (float)dist, (float)y1);
			CsGL.OpenGL.OpenGL.glTexCoord2f(1f, 0f);
			CsGL.OpenGL.OpenGL.glVertex3f((float)x2, (float)dist, (float)y2);
			CsGL.OpenGL.OpenGL.glTexCoord2f(1f, 1f);
			CsGL.OpenGL.OpenGL.glVertex3f((float)x2, (float)(dist + h), (float)y2);
			CsGL.OpenGL.OpenGL.glTexCoord2f(0f, 1f);
			CsGL.OpenGL.OpenGL.glVertex3f((float)x1, (float)(dist + h), (float)y1);
			CsGL.OpenGL.OpenGL.glEnd();
			// This is the wall below the sill, from the floor up to dist, drawn untinted.
			CsGL.OpenGL.OpenGL.glBindTexture(OpenGL.GL_TEXTURE_2D, RoomItem.parent.glc.view.texture[0]);
			CsGL.OpenGL.OpenGL.glColor3f(1f, 1f, 1f);
			CsGL.OpenGL.OpenGL.glBegin(OpenGL.GL_POLYGON);
			CsGL.OpenGL.OpenGL.glTexCoord2f(0f, 0f);
			CsGL.OpenGL.OpenGL.glVertex3f((float)x1, 0f, (float)y1);
			CsGL.OpenGL.OpenGL.glTexCoord2f(1f, 0f);
			CsGL.OpenGL.OpenGL.glVertex3f((float)x2, 0f, (float)y2);
			CsGL.OpenGL.OpenGL.glTexCoord2f(1f, 1f);
			CsGL.OpenGL.OpenGL.glVertex3f((float)x2, (float)dist, (float)y2);
			CsGL.OpenGL.OpenGL.glTexCoord2f(0f, 1f);
			CsGL.OpenGL.OpenGL.glVertex3f((float)x1, (float)dist, (float)y1);
			CsGL.OpenGL.OpenGL.glEnd();
			// The wall above the pane reuses the texture[0] binding and the white colour still
			// set, running from dist + h up to the room height.
			CsGL.OpenGL.OpenGL.glBegin(OpenGL.GL_POLYGON);
			CsGL.OpenGL.OpenGL.glTexCoord2f(0f, 0f);
			CsGL.OpenGL.OpenGL.glVertex3f((float)x1, (float)(dist + h), (float)y1);
			CsGL.OpenGL.OpenGL.glTexCoord2f(1f, 0f);
			CsGL.OpenGL.OpenGL.glVertex3f((float)x2, (float)(dist + h), (float)y2);
			CsGL.OpenGL.OpenGL.glTexCoord2f(1f, 1f);
			CsGL.OpenGL.OpenGL.glVertex3f((float)x2, RoomItem.parent.Height / 200f, (float)y2);
			CsGL.OpenGL.OpenGL.glTexCoord2f(0f, 1f);
			CsGL.OpenGL.OpenGL.glVertex3f((float)x1, RoomItem.parent.Height / 200f, (float)y1);
			CsGL.OpenGL.OpenGL.glEnd();
		}

		public override void Flip()
		{
			// The refresh flag is raised before Refresh() runs, as Window does for length and
			// angle edits.
			this.refresh = true;
			this.HingeFromP1 = !this.HingeFromP1;
			this.Refresh();
		}

		public override bool Contains(System.Drawing.PointF point, double closeness)
		{
			// Both pairs of opposite sides are one width apart, so each sum must stay within
			// |width| + 2 × closeness. A point therefore still counts up to closeness outside an
			// edge.
			double distance1 = new Line(this.P1, this.P2).Distance(point);
			double distance2 = new Line(this.P3, this.P4).Distance(point);
			double distance3 = new Line(this.P1, this.P4).Distance(point);
			double distance4 = new Line(this.P2, this.P3).Distance(point);
			double w = this.width;
			return distance1 + distance2 <= Math.Abs(w) + 2.0 * closeness
				&& distance3 + distance4 <= Math.Abs(w) + 2.0 * closeness;
		}

		protected override System.Drawing.Point P3
		{
			get
			{
				// P3 and P4 are the swing corners, one width away from P2 and P1 at right angles
				// to the wall.
				return new Line(this.P2, this.width, this.Angle + 90).P2;
			}
		}

		protected override System.Drawing.Point P4
		{
			get
			{
				return new Line(this.P1, this.width, this.Angle + 90).P2;
			}
		}

		public override AnalyticGeo.Line[] Boundaries
		{
			get
			{
				// The edges are built from P1 using PrecisionP2, so the corners keep fractional
				// positions.
				Line line = new Line(this.P1, this.width, this.Angle);
				Line line2 = new Line(line.PrecisionP2, this.width, this.Angle + 90);
				Line line3 = new Line(this.P1, this.width, this.Angle + 90);
				return new Line[]
				{
					line,
					line2,
					new Line(line2.PrecisionP2, line3.PrecisionP2),
					line3
				};
			}
		}

		public override PointF[] PrecisionPoints
		{
			get
			{
				// The corners come in the order P1, wall end, far swing corner, swing corner
				// beside P1.
				Line line = new Line(this.P1, this.width, this.Angle);
				Line line2 = new Line(line.PrecisionP2, this.width, this.Angle + 90);
				Line line3 = new Line(this.P1, this.width, this.Angle + 90);
				return new PointF[]
				{
					this.P1,
					line.PrecisionP2,
					line2.PrecisionP2,
					line3.PrecisionP2
				};
			}
		}
	}
}
