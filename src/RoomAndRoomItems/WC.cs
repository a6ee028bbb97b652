/*
 * Defines a WC as a 40 × 55 × 60 rectangular room item. In plan view it is drawn as its footprint,
 * a cross line and a circle. In 3D it is drawn as two stacked tapered cylinders plus a raised box.
 * Both drawing methods derive the same helper points from the corners P1–P4: one point a quarter
 * of the way from P4 back toward P1, one a quarter of the way from P3 back toward P2, and the
 * midpoint between P1 and the second point. As a result, the 2D line and circle sit where the 3D
 * box and cylinders stand.
 */
using System.Windows.Forms;
using System.Drawing;
using CsGL.OpenGL;

namespace RoomAndRoomItems
{
    public class WC : RectangularRoomItem
    {
        public WC()
        {
            width = 40;
            depth = 55;
            height = 60;
            Color = Color.Thistle;
        }
        protected override void __Draw2D(Graphics g)
        {
            SolidBrush Brush = new SolidBrush(this.Color);
            Pen Pen = new Pen(Brushes.Black, 1);
			Point[] pts = new Point[] { P1, P2, P3, P4 };
			Point seata, tonk, sr;
			int r;
			// Integer division truncates these points. For P1 = (100, 100), P2 = (140, 100), P3 =
			// (140, 155) and P4 = (100, 155), seata = (100, 141), tonk = (140, 141) and sr = (120,
			// 120).
			seata = new Point((P1.X + 3 * P4.X) / 4, (P1.Y + 3 * P4.Y) / 4);
			tonk = new Point((P2.X + 3 * P3.X) / 4, (P2.Y + 3 * P3.Y) / 4);
			sr = new Point((P1.X + tonk.X) / 2, (P1.Y + tonk.Y) / 2);
			// The radius is half the width in plan pixels, taken as an int, so a width of 40 draws
			// a circle of diameter 40 around sr.
			r = width / 2;
            g.FillPolygon(Brush, pts);
            g.DrawPolygon(Pen, pts);
			g.DrawLine(Pen, seata, tonk);
            g.DrawEllipse(Pen,sr.X - r, sr.Y - r,2*r,2*r);
            if (this.Selected)
            {
                g.FillRectangle(Brushes.Black, pts[0].X - 3, pts[0].Y - 3, 7, 7);
                g.FillRectangle(Brushes.Black, pts[1].X - 3, pts[1].Y - 3, 7, 7);
                g.FillRectangle(Brushes.Black, pts[2].X - 3, pts[2].Y - 3, 7, 7);
                g.FillRectangle(Brushes.Black, pts[3].X - 3, pts[3].Y - 3, 7, 7);
            }
            else
            {
                g.DrawRectangle(Pen, pts[0].X - 3, pts[0].Y - 3, 6, 6);
                g.DrawRectangle(Pen, pts[1].X - 3, pts[1].Y - 3, 6, 6);
                g.DrawRectangle(Pen, pts[2].X - 3, pts[2].Y - 3, 6, 6);
                g.DrawRectangle(Pen, pts[3].X - 3, pts[3].Y - 3, 6, 6);
            }

            Brush.Dispose();
            Pen.Dispose();
        }

        protected override void __Draw3D()
        {
			Point s, t, tr;
			s = new Point((P1.X + 3 * P4.X) / 4, (P1.Y + 3 * P4.Y) / 4);
            t = new Point((P2.X + 3 * P3.X) / 4, (P2.Y + 3 * P3.Y) / 4);
			// These points repeat the __Draw2D calculations, so the 3D parts line up with the plan
			// drawing.
			tr = new Point((P1.X + t.X) / 2, (P1.Y + t.Y) / 2);

            double x3 = (P3.X - 222) / 200.0;
            double z3 = (P3.Y - 197) / 200.0;
            double x4 = (P4.X - 222) / 200.0;
            double z4 = (P4.Y - 197) / 200.0;
			double x5 = (s.X - 222) / 200.0;
            double z5 = (s.Y - 197) / 200.0;
			double x6 = (t.X - 222) / 200.0;
            double z6 = (t.Y - 197) / 200.0;
			double x7 = (tr.X - 222) / 200.0;
            double z7 = (tr.Y - 197) / 200.0;
            double y = this.height / 200.0;
			// The cylinder radius is half the width in scene units (width / 400), so a width of 40
			// gives r = 0.1.
			float r = width / 400f;

            OpenGL.glBindTexture(OpenGL.GL_TEXTURE_2D, RoomItem.parent.glc.view.texture[8]);
            OpenGL.glColor3f(this.Color.R / 255f, this.Color.G / 255f, this.Color.B / 255f);

			// seata insert
			OpenGL.glTranslatef((float)x7,this.height/400.0f,(float)z7);
			// Rotating +90° about X turns the cylinder's axis to point down −Y. With height 60,
			// this first cylinder starts at 0.15 and runs 0.1 down to 0.05, narrowing from radius
			// r to r/2.
			OpenGL.glRotatef(90f,1,0,0);
			GLU.gluCylinder(RoomItem.parent.glc.view.quadratic,r,r/2f,(height/600.0),32,32);
			// The rotation is undone before the translation, so the reverse translate acts in the
			// unrotated frame and the matrix returns to its starting state for the next part.
			OpenGL.glRotatef(-90f,1,0,0);
			OpenGL.glTranslatef((float)-x7,-1f*this.height/400.0f,(float)-z7);
			// bachok insert
			OpenGL.glTranslatef((float)x7,this.height/1200.0f,(float)z7);
			OpenGL.glRotatef(90f,1,0,0);
			GLU.gluCylinder(RoomItem.parent.glc.view.quadratic,r/2f,r/1.4,(height/1200.0),32,32);
			OpenGL.glRotatef(-90f,1,0,0);
			OpenGL.glTranslatef((float)-x7,-1f*this.height/1200.0f,(float)-z7);
			
            // The box spans from the two helper points to P3 and P4, between half the item height
            // and the full height. Its six quads are the four sides, then the top at y and the
            // bottom at y/2.
            OpenGL.glBegin(OpenGL.GL_QUADS);
            OpenGL.glTexCoord2f(0f, 0f); OpenGL.glVertex3f((float)x5, (float)y/2f, (float)z5);
            OpenGL.glTexCoord2f(1f, 0f); OpenGL.glVertex3f((float)x6, (float)y/2f, (float)z6);
            OpenGL.glTexCoord2f(1f, 1f); OpenGL.glVertex3f((float)x6, (float)y, (float)z6);
            OpenGL.glTexCoord2f(0f, 1f); OpenGL.glVertex3f((float)x5, (float)y, (float)z5);
            OpenGL.glEnd();

            OpenGL.glBegin(OpenGL.GL_QUADS);
            OpenGL.glTexCoord2f(0f, 0f); OpenGL.glVertex3f((float)x5, (float)y/2f, (float)z5);
            OpenGL.glTexCoord2f(1f, 0f); OpenGL.glVertex3f((float)x4, (float)y/2f, (float)z4);
            OpenGL.glTexCoord2f(1f, 1f); OpenGL.glVertex3f((float)x4, (float)y, (float)z4);
            OpenGL.glTexCoord2f(0f, 1f); OpenGL.glVertex3f((float)x5, (float)y, (float)z5);
            OpenGL.glEnd();

			OpenGL.glBegin(OpenGL.GL_QUADS);
            OpenGL.glTexCoord2f(0f, 0f); OpenGL.glVertex3f((float)x3, (float)y/2f, (float)z3);
            OpenGL.glTexCoord2f(1f, 0f); OpenGL.glVertex3f((float)x6, (float)y/2f, (float)z6);
            OpenGL.glTexCoord2f(1f, 1f); OpenGL.glVertex3f((float)x6, (float)y, (float)z6);
            OpenGL.glTexCoord2f(0f, 1f); OpenGL.glVertex3f((float)x3, (float)y, (float)z3);
            OpenGL.glEnd();

			OpenGL.glBegin(OpenGL.GL_QUADS);
            OpenGL.glTexCoord2f(0f, 0f); OpenGL.glVertex3f((float)x4, (float)y/2f, (float)z4);
            OpenGL.glTexCoord2f(1f, 0f); OpenGL.glVertex3f((float)x3, (float)y/2f, (float)z3);
            OpenGL.glTexCoord2f(1f, 1f); OpenGL.glVertex3f((float)x3, (float)y, (float)z3);
            OpenGL.glTexCoord2f(0f, 1f); OpenGL.glVertex3f((float)x4, (float)y, (float)z4);
            OpenGL.glEnd();

			OpenGL.glBegin(OpenGL.GL_QUADS);
            OpenGL.glTexCoord2f(0f, 0f); OpenGL.glVertex3f((float)x4, (float)y, (float)z4);
            OpenGL.glTexCoord2f(1f, 0f); OpenGL.glVertex3f((float)x3, (float)y, (float)z3);
            OpenGL.glTexCoord2f(1f, 1f); OpenGL.glVertex3f((float)x6, (float)y, (float)z6);
            OpenGL.glTexCoord2f(0f, 1f); OpenGL.glVertex3f((float)x5, (float)y, (float)z5);
            OpenGL.glEnd();

			OpenGL.glBegin(OpenGL.GL_QUADS);
            OpenGL.glTexCoord2f(0f, 0f); OpenGL.glVertex3f((float)x4, (float)y/2f, (float)z4);
            OpenGL.glTexCoord2f(1f, 0f); OpenGL.glVertex3f((float)x3, (float)y/2f, (float)z3);
            OpenGL.glTexCoord2f(1f, 1f); OpenGL.glVertex3f((float)x6, (float)y/2f, (float)z6);
            OpenGL.glTexCoord2f(0f, 1f); OpenGL.glVertex3f((float)x5, (float)y/2f, (float)z5);
            OpenGL.glEnd();
			
        }
    }
    
}
