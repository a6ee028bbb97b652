/*
 * Chest is a box with a rounded lid. The 2D view is the usual footprint with a marker line and
 * handles. The 3D view adds a horizontal cylinder along the top before drawing four walls. The
 * cylinder is placed by translations and rotations that are then undone step by step in reverse,
 * so later drawing sees the matrix unchanged apart from rounding. There is no top quad; a cylinder
 * of radius depth/2 spans the top instead.
 */
using System.Drawing;
using System.Windows.Forms;

using CsGL.OpenGL;

namespace RoomAndRoomItems
{
	public class Chest : RectangularRoomItem
	{
		public Chest()
		{
			// With the 80 × 50 × 55 defaults, the lid cylinder has radius 50/400 = 0.125 and
			// length 80/200 = 0.4.
			width = 80;
			depth = 50;
			height = 55;
			Color = System.Drawing.Color.Wheat;
		}

		protected override void __Draw2D(Graphics g)
		{	
			SolidBrush brush = new SolidBrush(Color);
			Pen pen = new Pen(Brushes.Black, 1);

			Point[] points = {P1, P2, P3, P4};
			// The marker line lies one fifth of the way in from the P1–P2 edge, with integer
			// averages truncated.
			Point front = new Point((4 * P2.X + P3.X) / 5, (4 * P2.Y + P3.Y) / 5 );
			Point back = new Point((4 * P1.X + P4.X) / 5, (4 * P1.Y + P4.Y) / 5 );
			
			g.FillPolygon(brush, points);
			g.DrawPolygon(pen, points);
			g.DrawLine(pen, front, back);
			// Selection only changes the handle style. The footprint and marker line are drawn the
			// same way in both states.
			if(Selected)
			{
				g.FillRectangle(Brushes.Black, points[0].X - 3, points[0].Y - 3, 7, 7);
				g.FillRectangle(Brushes.Black, points[1].X - 3, points[1].Y - 3, 7, 7);
				g.FillRectangle(Brushes.Black, points[2].X - 3, points[2].Y - 3, 7, 7);
				g.FillRectangle(Brushes.Black, points[3].X - 3, points[3].Y - 3, 7, 7);
			}
			else
			{
				g.DrawRectangle(pen, points[0].X - 3, points[0].Y - 3, 6, 6);
				g.DrawRectangle(pen, points[1].X - 3, points[1].Y - 3, 6, 6);
				g.DrawRectangle(pen, points[2].X - 3, points[2].Y - 3, 6, 6);
				g.DrawRectangle(pen, points[3].X - 3, points[3].Y - 3, 6, 6);
			}
			brush.Dispose();
			pen.Dispose();
		}

		protected override void __Draw3D()
		{
			// Plan corners map to GL as x = (X − 222)/200 and z = (Y − 197)/200. The height 55
			// becomes 0.275.
			double p1x = (P1.X - 222)/200.0;
			double p1z = (P1.Y - 197)/200.0;

			double p2x = (P2.X - 222)/200.0;
			double p2z = (P2.Y - 197)/200.0;

			double p3x = (P3.X - 222)/200.0;
			double p3z = (P3.Y - 197)/200.0;

			double p4x = (P4.X - 222)/200.0;
			double p4z = (P4.Y - 197)/200.0;

			double h = height/200.0;

			// texture[8] is the only texture bound, and it applies to the cylinder, both disks and
			// the walls.
			OpenGL.glBindTexture(OpenGL.GL_TEXTURE_2D, parent.glc.view.texture[8]);	
			OpenGL.glColor3f(Color.R/255f, Color.G/255f, Color.B/255f);

			// This moves to the midpoint of the P4–P1 edge at top height, then turns by 90 − Angle
			// degrees about the vertical axis, which orients GLU's local z axis before the
			// cylinder is drawn.
			OpenGL.glTranslatef((float)(p4x + p1x)/2.0f, (float)h, (float)(p4z + p1z)/2.0f);
			OpenGL.glRotatef(90f, 0f, 1f, 0f); 
			OpenGL.glRotatef((float)-Angle, 0f, 1f, 0f);
			// The cylinder has radius depth/400 at both ends, length width/200, 32 slices and 32
			// stacks. The disk caps its starting end.
			GLU.gluCylinder(parent.glc.view.quadratic, depth/(2.0*200.0), depth/(2.0*200.0), width/200.0, 32, 32);
			GLU.gluDisk(parent.glc.view.quadratic, 0, depth/(2.0*200.0), 32, 32);
			// The transforms are undone in exact reverse order: rotations first, then the
			// translation. Any other order would leave the walls below drawn in a shifted frame.
			OpenGL.glRotatef((float)Angle, 0f, 1f, 0f);
			OpenGL.glRotatef(-90f, 0f, 1f, 0f);
			OpenGL.glTranslatef((float)-(p4x + p1x)/2.0f, (float)-h, (float)-(p4z + p1z)/2.0f);

			// The second placement repeats the same turns at the P2–P3 midpoint and draws only a
			// disk there, then is undone the same way.
			OpenGL.glTranslatef((float)(p2x + p3x)/2.0f, (float)h, (float)(p2z + p3z)/2.0f);
			OpenGL.glRotatef(90f, 0f, 1f, 0f); 
			OpenGL.glRotatef((float)-Angle, 0f, 1f, 0f);
			GLU.gluDisk(parent.glc.view.quadratic, 0, depth/(2.0*200.0), 32, 32);
			OpenGL.glRotatef((float)Angle, 0f, 1f, 0f);
			OpenGL.glRotatef(-90f, 0f, 1f, 0f);
			OpenGL.glTranslatef((float)-(p2x + p3x)/2.0f, (float)-h, (float)-(p2z + p3z)/2.0f);

			// Four walls follow (P1–P2, P1–P4, P3–P2 and P4–P3), each from the floor to h. With no
			// top quad, the lid cylinder forms the upper surface.
			OpenGL.glBegin(OpenGL.GL_POLYGON);
			OpenGL.glTexCoord2f(0f, 0f);
			OpenGL.glVertex3f((float)p1x, 0, (float)p1z);
			OpenGL.glTexCoord2f(1f, 0f);
			OpenGL.glVertex3f((float)p2x, 0, (float)p2z);
			OpenGL.glTexCoord2f(1f, 1f);
			OpenGL.glVertex3f((float)p2x, (float)h, (float)p2z);
			OpenGL.glTexCoord2f(0f, 1f);
			OpenGL.glVertex3f((float)p1x, (float)h, (float)p1z);
			OpenGL.glEnd();

			OpenGL.glBegin(OpenGL.GL_POLYGON);
			OpenGL.glTexCoord2f(0f, 0f);
			OpenGL.glVertex3f((float)p1x, 0, (float)p1z);
			OpenGL.glTexCoord2f(1f, 0f);
			OpenGL.glVertex3f((float)p4x, 0, (float)p4z);
			OpenGL.glTexCoord2f(1f, 1f);
			OpenGL.glVertex3f((float)p4x, (float)h, (float)p4z);
			OpenGL.glTexCoord2f(0f, 1f);
			OpenGL.glVertex3f((float)p1x, (float)h, (float)p1z);
			OpenGL.glEnd();

			OpenGL.glBegin(OpenGL.GL_POLYGON);
			OpenGL.glTexCoord2f(0f, 0f);
			OpenGL.glVertex3f((float)p3x, 0, (float)p3z);
			OpenGL.glTexCoord2f(1f, 0f);
			OpenGL.glVertex3f((float)p2x, 0, (float)p2z);
			OpenGL.glTexCoord2f(1f, 1f);
			OpenGL.glVertex3f((float)p2x, (float)h, (float)p2z);
			OpenGL.glTexCoord2f(0f, 1f);
			OpenGL.glVertex3f((float)p3x, (float)h, (float)p3z);
			OpenGL.glEnd();

			OpenGL.glBegin(OpenGL.GL_POLYGON);
			OpenGL.glTexCoord2f(0f, 0f);
			OpenGL.glVertex3f((float)p4x, 0, (float)p4z);
			OpenGL.glTexCoord2f(1f, 0f);
			OpenGL.glVertex3f((float)p3x, 0, (float)p3z);
			OpenGL.glTexCoord2f(1f, 1f);
			OpenGL.glVertex3f((float)p3x, (float)h, (float)p3z);
			OpenGL.glTexCoord2f(0f, 1f);
			OpenGL.glVertex3f((float)p4x, (float)h, (float)p4z);
			OpenGL.glEnd();
		}
	}
}
