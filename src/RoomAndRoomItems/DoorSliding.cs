/*
 * Models a sliding door that occupies only the wall line from P1 to P2, with no swing area. The
 * plan view draws just that line and its two end handles, and Points and Corners report only those
 * two points. The 3D view matches the single-leaf door: a tinted door quad from the floor to the
 * door height, then an untinted wall piece from there up to the room height.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using CsGL.OpenGL;

namespace RoomAndRoomItems
{
	public class DoorSliding : Door
	{
		public DoorSliding()
		{
			this.Color = System.Drawing.Color.Brown;
			this.height = 200;
		}

		protected override void __Draw2D(System.Drawing.Graphics g)
		{
			Pen pen = new Pen(this.Color, 1f);
			// No dotted edge is drawn, since the sliding door has nothing outside the wall line.
			g.DrawLine(pen, this.P1, this.P2);
			if (this.Selected)
			{
				g.FillRectangle(Brushes.Black, this.P1.X - 3, this.P1.Y - 3, 7, 7);
				g.FillRectangle(Brushes.Black, this.P2.X - 3, this.P2.Y - 3, 7, 7);
				pen.Dispose();
				return;
			}
			g.DrawRectangle(pen, this.P1.X - 3, this.P1.Y - 3, 6, 6);
			g.DrawRectangle(pen, this.P2.X - 3, this.P2.Y - 3, 6, 6);
			pen.Dispose();
		}

		protected override void __Draw3D()
		{
			// The plan-to-GL mapping subtracts (222, 197) and divides by 200; for example, the
			// default door height of 200 gives h = 1.0.
			double x1 = (this.P1.X - 222) / 200.0;
			double y1 = (this.P1.Y - 197) / 200.0;
			double x2 = (this.P2.X - 222) / 200.0;
			double y2 = (this.P2.Y - 197) / 200.0;
			double h = this.height / 200.0;
			// The door quad uses texture[2], the same texture as the single-leaf door.
			CsGL.OpenGL.OpenGL.glBindTexture(OpenGL.GL_TEXTURE_2D, RoomItem.parent.glc.view.texture[2]);
			CsGL.OpenGL.OpenGL.glColor3f(this.Color.R / 255f, this.Color.G / 255f, this.Color.B / 255f);
			CsGL.OpenGL.OpenGL.glBegin(OpenGL.GL_POLYGON);
			CsGL.OpenGL.OpenGL.glTexCoord2f(0f, 0f);
			CsGL.OpenGL.OpenGL.glVertex3f((float)x1, 0f, (float)y1);
			CsGL.OpenGL.OpenGL.glTexCoord2f(1f, 0f);
			CsGL.OpenGL.OpenGL.glVertex3f((float)x2, 0f, (float)y2);
			CsGL.OpenGL.OpenGL.glTexCoord2f(1f, 1f);
			CsGL.OpenGL.OpenGL.glVertex3f((float)x2, (float)h, (float)y2);
			CsGL.OpenGL.OpenGL.glTexCoord2f(0f, 1f);
			CsGL.OpenGL.OpenGL.glVertex3f((float)x1, (float)h, (float)y1);
			CsGL.OpenGL.OpenGL.glEnd();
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

		public override System.Drawing.Point[] Points
		{
			get
			{
				// Only the two wall ends are returned, since this door has no swing corners.
				return new Point[]
				{
					this.P1,
					this.P2
				};
			}
		}

		public override System.Drawing.Point[] Corners
		{
			get
			{
				// Corners matches Points, so both hold just P1 and P2.
				return new Point[]
				{
					this.P1,
					this.P2
				};
			}
		}
	}
}
