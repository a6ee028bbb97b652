/*
 * Models a double-leaf swinging door. The opening runs from P1 to P2, and the swing area is a
 * rectangle only half the width deep, with a dotted swing edge at each end. The plan view draws
 * the opening, both swing edges and four handles, and the 3D view draws the door quad with its own
 * texture and a wall piece above it. Contains, Boundaries and PrecisionPoints use the
 * width-by-half-width rectangle. There is no hinge state, so copying and the text form come from
 * the base class unchanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using CsGL.OpenGL;
using AnalyticGeo;

namespace RoomAndRoomItems
{
	public class Door2Wing : Door
	{
		public Door2Wing()
		{
			this.Color = System.Drawing.Color.Brown;
			this.height = 200;
		}

		protected override void __Draw2D(System.Drawing.Graphics g)
		{
			Pen pen = new Pen(this.Color, 1f);
			g.DrawLine(pen, this.P1, this.P2);
			// Both swing edges, and all handle outlines after them, are drawn dotted.
			pen.DashStyle = DashStyle.Dot;
			g.DrawLine(pen, this.P1, this.P4);
			g.DrawLine(pen, this.P2, this.P3);
			// A selected door gets filled handles at the wall ends and outlined ones at both swing
			// corners.
			if (this.Selected)
			{
				g.FillRectangle(Brushes.Black, this.P1.X - 3, this.P1.Y - 3, 7, 7);
				g.FillRectangle(Brushes.Black, this.P2.X - 3, this.P2.Y - 3, 7, 7);
				g.DrawRectangle(pen, this.P4.X - 3, this.P4.Y - 3, 6, 6);
				g.DrawRectangle(pen, this.P3.X - 3, this.P3.Y - 3, 6, 6);
				pen.Dispose();
				return;
			}
			g.DrawRectangle(pen, this.P1.X - 3, this.P1.Y - 3, 6, 6);
			g.DrawRectangle(pen, this.P2.X - 3, this.P2.Y - 3, 6, 6);
			g.DrawRectangle(pen, this.P4.X - 3, this.P4.Y - 3, 6, 6);
			g.DrawRectangle(pen, this.P3.X - 3, this.P3.Y - 3, 6, 6);
			pen.Dispose();
		}

		protected override void __Draw3D()
		{
			// This uses the same plan-to-GL mapping as the other doors: subtract (222, 197), then
			// divide by 200.
			double x1 = (this.P1.X - 222) / 200.0;
			double y1 = (this.P1.Y - 197) / 200.0;
			double x2 = (this.P2.X - 222) / 200.0;
			double y2 = (this.P2.Y - 197) / 200.0;
			double h = this.height / 200.0;
			CsGL.OpenGL.OpenGL.glBindTexture(OpenGL.GL_TEXTURE_2D, RoomItem.parent.glc.view.texture[3]);
			CsGL.OpenGL.OpenGL.glColor3f(this.Color.R / 255f, this.Color.G / 255f, this.Color.B / 255f);
			CsGL.OpenGL.OpenGL.glBegin(OpenGL.GL_POLYGON);
			// A fixed +Z normal is set for the door quad. GL keeps it as the current normal, so
			// the upper wall quad below uses it too.
			CsGL.OpenGL.OpenGL.glNormal3f(0f, 0f, 1f);
			CsGL.OpenGL.OpenGL.glTexCoord2f(0f, 0f);
			CsGL.OpenGL.OpenGL.glVertex3f((float)x1, 0f, (float)y1);
			CsGL.OpenGL.OpenGL.glTexCoord2f(1f, 0f);
			CsGL.OpenGL.OpenGL.glVertex3f((float)x2, 0f, (float)y2);
			CsGL.OpenGL.OpenGL.glTexCoord2f(1f, 1f);
			CsGL.OpenGL.OpenGL.glVertex3f((float)x2, (float)h, (float)y2);
			CsGL.OpenGL.OpenGL.glTexCoord2f(0f, 1f);
			CsGL.OpenGL.OpenGL.glVertex3f((float)x1, (float)h, (float)y1);
			CsGL.OpenGL.OpenGL.glEnd();
			// This is the wall piece from the door top to the room height, drawn untinted with
			// texture[0].
			CsGL.OpenGL.OpenGL.glBindTexture(OpenGL.GL_TEXTURE_2D, RoomItem.parent.glc.view.texture[0]);
			CsGL.OpenGL.OpenGL.glColor3f(1f, 1f, 1f);
			CsGL.OpenGL.OpenGL.glBegin(OpenGL.GL_POLYGON);
			CsGL.OpenGL.OpenGL.glTexCoord2f(0f, 0f);
			CsGL.OpenGL.OpenGL.glVertex3f((float)x1, (float)h, (float)y1);
			CsGL.OpenGL.OpenGL.glTexCoord2f(1f, 0f);
			CsGL.OpenGL.OpenGL.glVertex3f((float)x2, (float)h, (float)y2);
			CsGL.OpenGL.OpenGL.glTexCoord2f(1f, 1f);
			CsGL.OpenGL.OpenGL.glVertex3f((float)x2, RoomItem.parent.Height / 200f, (float)y2);
			CsGL.OpenGL.OpenGL.glTexCoord2f(0f, 1f);
			CsGL.OpenGL.OpenGL.glVertex3f((float)x1, RoomItem.parent.Height / 200f, (float)y1);
			CsGL.OpenGL.OpenGL.glEnd();
		}

		public override bool Contains(System.Drawing.PointF point, double closeness)
		{
			// These are the opposite-side distance sums. Sides P1–P2 and P3–P4 are half a width
			// apart, while P1–P4 and P2–P3 are a full width apart. With width 120 and closeness 4
			// the limits are 68 and 128.
			double distance1 = new Line(this.P1, this.P2).Distance(point);
			double distance2 = new Line(this.P3, this.P4).Distance(point);
			double distance3 = new Line(this.P1, this.P4).Distance(point);
			double distance4 = new Line(this.P2, this.P3).Distance(point);
			double w = this.width;
			return distance1 + distance2 <= Math.Abs(w / 2.0) + 2.0 * closeness
				&& distance3 + distance4 <= Math.Abs(w) + 2.0 * closeness;
		}

		protected override System.Drawing.Point P3
		{
			get
			{
				// The depth is width / 2, so the swing area is half as deep as the opening is
				// wide, matching two leaves.
				return new Line(this.P2, this.width / 2, this.Angle + 90).P2;
			}
		}

		protected override System.Drawing.Point P4
		{
			get
			{
				return new Line(this.P1, this.width / 2, this.Angle + 90).P2;
			}
		}

		public override AnalyticGeo.Line[] Boundaries
		{
			get
			{
				// The wall edge is the full width and the side edges are half the width. Building
				// from P1 with PrecisionP2 keeps the corners fractional.
				Line line = new Line(this.P1, this.width, this.Angle);
				Line line2 = new Line(line.PrecisionP2, this.width / 2, this.Angle + 90);
				Line line3 = new Line(this.P1, this.width / 2, this.Angle + 90);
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
				// The corners come in the order P1, wall end, far corner on P2's side, corner
				// beside P1.
				Line line = new Line(this.P1, this.width, this.Angle);
				Line line2 = new Line(line.PrecisionP2, this.width / 2, this.Angle + 90);
				Line line3 = new Line(this.P1, this.width / 2, this.Angle + 90);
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
