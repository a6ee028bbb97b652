/*
 * Defines a coffee table room item. In the 2D plan it is a filled, outlined quadrilateral with
 * corner handles. In the 3D view it is a thin tabletop on four cylindrical legs, carrying a teapot
 * and two tapered cylinders. Both drawings read the same four corners P1 to P4 from the base
 * class. The 3D pass maps each plan point to x = (X - 222) / 200 and z = (Y - 197) / 200, and
 * takes height / 200 as the tabletop level. It moves the modelview matrix with paired translates
 * and rotates and ends with the matrix back where it started, so later drawing is not offset.
 */
using System.Drawing;

using CsGL.OpenGL;

namespace RoomAndRoomItems
{
    public class CoffeeTable : RectangularRoomItem
    {
        /// <summary>
        /// The default size is 80 wide, 50 deep and 50 high, in wheat. The 3D pass turns the 50
        /// height into a tabletop at 0.25 and the 50 depth into a leg radius of 0.0078125.
        /// </summary>
        public CoffeeTable()
            : base()
        {
            this.width = 80;
            this.depth = 50;
            this.height = 50;
            this.Color = System.Drawing.Color.Wheat;
        }

        protected override void __Draw2D(Graphics g)
        {
            // The brush and pen are created on every call and disposed at the end of the method.
            SolidBrush b = new SolidBrush(Color);
            Pen p = new Pen(Brushes.Black, 1);
            // Corners are listed in P1, P2, P3, P4 order, so that order must follow the outline or
            // the filled polygon crosses itself.
            Point[] Corners = new Point[] { P1, P2, P3, P4 };
            g.FillPolygon(b, Corners);
            g.DrawPolygon(p, Corners);
            // Selected items get solid 7 by 7 pixel handles covering X-3 to X+3 around each
            // corner. Unselected items get hollow squares, and DrawRectangle with size 6 covers
            // the same 7 pixels.
            if (Selected)
            {
                g.FillRectangle(Brushes.Black, Corners[0].X - 3, Corners[0].Y - 3, 7, 7);
                g.FillRectangle(Brushes.Black, Corners[1].X - 3, Corners[1].Y - 3, 7, 7);
                g.FillRectangle(Brushes.Black, Corners[2].X - 3, Corners[2].Y - 3, 7, 7);
                g.FillRectangle(Brushes.Black, Corners[3].X - 3, Corners[3].Y - 3, 7, 7);
            }
            else
            {
                g.DrawRectangle(p, Corners[0].X - 3, Corners[0].Y - 3, 6, 6);
                g.DrawRectangle(p, Corners[1].X - 3, Corners[1].Y - 3, 6, 6);
                g.DrawRectangle(p, Corners[2].X - 3, Corners[2].Y - 3, 6, 6);
                g.DrawRectangle(p, Corners[3].X - 3, Corners[3].Y - 3, 6, 6);
            }
            b.Dispose();
            p.Dispose();
        }

        protected override void __Draw3D()
        {
            // Each plan corner becomes a GL x/z pair. For example, P1 = (422, 397) gives x1 = 1.0
            // and z1 = 1.0, and a point at (222, 197) maps to the origin.
            double x1 = (P1.X - 222) / 200.0, z1 = (P1.Y - 197) / 200.0;
            double x2 = (P2.X - 222) / 200.0, z2 = (P2.Y - 197) / 200.0;
            double x3 = (P3.X - 222) / 200.0, z3 = (P3.Y - 197) / 200.0;
            double x4 = (P4.X - 222) / 200.0, z4 = (P4.Y - 197) / 200.0;
            // Tabletop level: height 50 gives y = 0.25.
            double y = height / 200.0;
            // A to A3 sit 1/25 of the way along each diagonal, from a corner toward its opposite,
            // which puts the legs just inside the corners. With P1 = (0, 0) and P3 = (100, 50),
            // integer division gives A = (4, 2).
            Point A = new Point((24 * P1.X + P3.X) / 25, (24 * P1.Y + P3.Y) / 25);
            Point A1 = new Point((24 * P2.X + P4.X) / 25, (24 * P2.Y + P4.Y) / 25);
            Point A2 = new Point((24 * P3.X + P1.X) / 25, (24 * P3.Y + P1.Y) / 25);
            Point A3 = new Point((24 * P4.X + P2.X) / 25, (24 * P4.Y + P2.Y) / 25);
            // M, M1 and M2 are further points on the diagonals, used for the teapot and the two
            // small cylinders. M is 1/5 of the way from P1 toward P3, M1 is 1/4 from P3 toward P1,
            // and M2 is 3/8 from P2 toward P4.
            Point M = new Point((4 * P1.X + P3.X) / 5, (4 * P1.Y + P3.Y) / 5);
            Point M1 = new Point((3 * P3.X + P1.X) / 4, (3 * P3.Y + P1.Y) / 4);
            Point M2 = new Point((5 * P2.X + 3 * P4.X) / 8, (5 * P2.Y + 3 * P4.Y) / 8);
            double x5 = (A.X - 222) / 200.0, z5 = (A.Y - 197) / 200.0;
            double x6 = (A1.X - 222) / 200.0, z6 = (A1.Y - 197) / 200.0;
            double x7 = (A2.X - 222) / 200.0, z7 = (A2.Y - 197) / 200.0;
            double x8 = (A3.X - 222) / 200.0, z8 = (A3.Y - 197) / 200.0;
            double x9 = (M.X - 222) / 200.0, z9 = (M.Y - 197) / 200.0;
            double x10 = (M1.X - 222) / 200.0, z10 = (M1.Y - 197) / 200.0;
            double x11 = (M2.X - 222) / 200.0, z11 = (M2.Y - 197) / 200.0;


            // The top and its edges share texture 8 from the parent's view and are tinted with the
            // item color, scaled from 0-255 to 0-1.
            OpenGL.glBindTexture(OpenGL.GL_TEXTURE_2D, RoomItem.parent.glc.view.texture[8]);
            OpenGL.glColor3f((float)Color.R / 255f, (float)Color.G / 255f, (float)Color.B / 255f);
            // Top face at height y, wound P4, P3, P2, P1, with texture coordinates running 0 to 1
            // across it.
            OpenGL.glBegin(OpenGL.GL_QUADS);
            OpenGL.glTexCoord2f(0, 0); OpenGL.glVertex3f((float)x4, (float)y, (float)z4);
            OpenGL.glTexCoord2f(1, 0); OpenGL.glVertex3f((float)x3, (float)y, (float)z3);
            OpenGL.glTexCoord2f(1, 1); OpenGL.glVertex3f((float)x2, (float)y, (float)z2);
            OpenGL.glTexCoord2f(0, 1); OpenGL.glVertex3f((float)x1, (float)y, (float)z1);
            OpenGL.glEnd();

            // The next four quads are the edges of a slab 0.01 thick below the top, along P1-P2,
            // P2-P3, P1-P4 and P4-P3.
            OpenGL.glBegin(OpenGL.GL_QUADS);
            OpenGL.glTexCoord2f(0, 0); OpenGL.glVertex3f((float)x1, (float)y - 0.01f, (float)z1);
            OpenGL.glTexCoord2f(1, 0); OpenGL.glVertex3f((float)x2, (float)y - 0.01f, (float)z2);
            OpenGL.glTexCoord2f(1, 1); OpenGL.glVertex3f((float)x2, (float)y, (float)z2);
            OpenGL.glTexCoord2f(0, 1); OpenGL.glVertex3f((float)x1, (float)y, (float)z1);
            OpenGL.glEnd();
            OpenGL.glBegin(OpenGL.GL_QUADS);
            OpenGL.glTexCoord2f(0, 0); OpenGL.glVertex3f((float)x2, (float)y - 0.01f, (float)z2);
            OpenGL.glTexCoord2f(1, 0); OpenGL.glVertex3f((float)x3, (float)y - 0.01f, (float)z3);
            OpenGL.glTexCoord2f(1, 1); OpenGL.glVertex3f((float)x3, (float)y, (float)z3);
            OpenGL.glTexCoord2f(0, 1); OpenGL.glVertex3f((float)x2, (float)y, (float)z2);
            OpenGL.glEnd();
            OpenGL.glBegin(OpenGL.GL_QUADS);
            OpenGL.glTexCoord2f(0, 0); OpenGL.glVertex3f((float)x1, (float)y - 0.01f, (float)z1);
            OpenGL.glTexCoord2f(1, 0); OpenGL.glVertex3f((float)x4, (float)y - 0.01f, (float)z4);
            OpenGL.glTexCoord2f(1, 1); OpenGL.glVertex3f((float)x4, (float)y, (float)z4);
            OpenGL.glTexCoord2f(0, 1); OpenGL.glVertex3f((float)x1, (float)y, (float)z1);
            OpenGL.glEnd();
            OpenGL.glBegin(OpenGL.GL_QUADS);
            OpenGL.glTexCoord2f(0, 0); OpenGL.glVertex3f((float)x4, (float)y - 0.01f, (float)z4);
            OpenGL.glTexCoord2f(1, 0); OpenGL.glVertex3f((float)x3, (float)y - 0.01f, (float)z3);
            OpenGL.glTexCoord2f(1, 1); OpenGL.glVertex3f((float)x3, (float)y, (float)z3);
            OpenGL.glTexCoord2f(0, 1); OpenGL.glVertex3f((float)x4, (float)y, (float)z4);
            OpenGL.glEnd();


            // The leg radius comes from depth, e.g. 50 / 6400 = 0.0078125.
            float rad = depth / 6400f;
            // For each leg, the matrix moves to a leg point just under the top. It then rotates
            // +90 degrees about x, so the GLU cylinder, which is built along +z, runs straight
            // down. The cylinder is drawn with length y - 0.01 so it ends at 0, and then the
            // rotate and translate are undone in reverse order.
            OpenGL.glTranslatef((float)x5, (float)y - 0.01f, (float)z5);
            OpenGL.glRotatef(90f, 1, 0, 0);
            GLU.gluCylinder(parent.glc.view.quadratic, (double)rad, (double)rad, (double)y - 0.01f, 32, 32);
            OpenGL.glRotatef(-90f, 1, 0, 0);
            OpenGL.glTranslatef((float)-x5, (float)-((double)y - 0.01f), (float)-z5);
            OpenGL.glTranslatef((float)x6, (float)y - 0.01f, (float)z6);
            OpenGL.glRotatef(90f, 1, 0, 0);
            GLU.gluCylinder(parent.glc.view.quadratic, (double)rad, (double)rad, (double)y - 0.01f, 32, 32);
            OpenGL.glRotatef(-90f, 1, 0, 0);
            OpenGL.glTranslatef((float)-x6, (float)-((double)y - 0.01f), (float)-z6);
            OpenGL.glTranslatef((float)x7, (float)y - 0.01f, (float)z7);
            OpenGL.glRotatef(90f, 1, 0, 0);
            GLU.gluCylinder(parent.glc.view.quadratic, (double)rad, (double)rad, (double)y - 0.01f, 32, 32);
            OpenGL.glRotatef(-90f, 1, 0, 0);
            OpenGL.glTranslatef((float)-x7, (float)-((double)y - 0.01f), (float)-z7);
            OpenGL.glTranslatef((float)x8, (float)y - 0.01f, (float)z8);
            OpenGL.glRotatef(90f, 1, 0, 0);
            GLU.gluCylinder(parent.glc.view.quadratic, (double)rad, (double)rad, (double)y - 0.01f, 32, 32);
            OpenGL.glRotatef(-90f, 1, 0, 0);
            OpenGL.glTranslatef((float)-x8, (float)-((double)y - 0.01f), (float)-z8);

            // This color replaces the item color for the teapot and both cylinders after it.
            OpenGL.glColor3f(1.0f, 0.7f, 1.0f);
            // The translate pairs around the teapot and cups are unequal but balance out. After
            // the teapot, a +0.14y offset remains, so both cylinders are also drawn at 1.14y. The
            // last translate removes 1.14y, which returns the matrix to its starting point.
            OpenGL.glTranslatef((float)x9, (float)y * 1.14f, (float)z9);
            GLUT.glutSolidTeapot(0.05f);
            OpenGL.glTranslatef((float)-x9, (float)-y, (float)-z9);
            OpenGL.glTranslatef((float)x10, (float)y, (float)z10);
            OpenGL.glRotatef(90f, 1, 0, 0);
            // Each small cylinder narrows from radius 0.025 at the translated point to 0.01 at
            // 0.035 below it; the same rotate about x points it downward.
            GLU.gluCylinder(parent.glc.view.quadratic, 0.025, 0.01, 0.035, 32, 32);
            OpenGL.glRotatef(-90f, 1, 0, 0);
            OpenGL.glTranslatef((float)-x10, (float)-y, (float)-z10);
            OpenGL.glTranslatef((float)x11, (float)y, (float)z11);
            OpenGL.glRotatef(90f, 1, 0, 0);
            GLU.gluCylinder(parent.glc.view.quadratic, 0.025, 0.01, 0.035, 32, 32);
            OpenGL.glRotatef(-90f, 1, 0, 0);
            OpenGL.glTranslatef((float)-x11, (float)-y * 1.14f, (float)-z11);
        }
    }
}
