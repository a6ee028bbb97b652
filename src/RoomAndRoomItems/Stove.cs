/*
 * Draws a low box-shaped item with four round marks on its top, in 2D from its floor corners P1 to
 * P4 and in 3D as a textured box with a small teapot on its lid. Both draw methods derive every
 * extra point from the same corners, so those points follow the item as P1 to P4 move. The 3D path
 * uses textures from RoomItem.parent.glc.view and moves the current GL matrix for the teapot,
 * undoing the move before it returns.
 */
using System.Drawing;
using CsGL.OpenGL;

namespace RoomAndRoomItems
{
    public class Stove : RectangularRoomItem
    {
        /// <summary>
        /// Square 60 by 60 footprint with height 85, which __Draw3D turns into 0.425 GL units.
        /// </summary>
        public Stove()
        {
            width = 60;
            depth = 60;
            height = 85;
            Color = Color.LightGray;
        }

        protected override void __Draw2D(System.Drawing.Graphics g)
        {
            SolidBrush sbrush = new SolidBrush(Color);
            Pen pen = new Pen(Brushes.Black, 1.0f);

            Point[] points = new Point[] { P1, P2, P3, P4 };
            // Each end lies one eighth of the way from P2 toward P3 and from P1 toward P4, marking
            // a narrower strip beside the P1-P2 edge than a one-fifth split would.
            Point[] rotationAxisP = new Point[] { new Point((7 * P2.X + P3.X) / 8, (7 * P2.Y + P3.Y) / 8), new Point((7 * P1.X + P4.X) / 8, (7 * P1.Y + P4.Y) / 8) };
            // Centre of the rectangle, taken as the midpoint of diagonal P1-P3; this array is
            // replaced by the next statement and only serves to build the burner positions.
            Point[] burnerP = new Point[] { 
                new Point((P1.X + P3.X)/2, (P1.Y + P3.Y)/2) };
            // Each burner sits halfway between the centre and one corner; with centre (30,30) and
            // P1=(0,0) the first burner is at (15,15).
            burnerP = new Point[] {
                new Point((burnerP[0].X + P1.X) / 2, (burnerP[0].Y + P1.Y) / 2),
                new Point((burnerP[0].X + P2.X) / 2, (burnerP[0].Y + P2.Y) / 2),
                new Point((burnerP[0].X + P3.X) / 2, (burnerP[0].Y + P3.Y) / 2),
                new Point((burnerP[0].X + P4.X) / 2, (burnerP[0].Y + P4.Y) / 2) 
            };
            // Radius is one eighth of the smaller of width and depth; 60 by 60 gives 7.5, so each
            // disc is 15 across.
            float r = width > depth ? depth / 8.0f : width / 8.0f;

            g.FillPolygon(sbrush, points);
            g.DrawPolygon(pen, points);
            g.DrawLine(pen, rotationAxisP[0], rotationAxisP[1]);
            g.FillEllipse(Brushes.Black, burnerP[0].X - r, burnerP[0].Y - r, 2f*r, 2f*r);
            g.FillEllipse(Brushes.Black, burnerP[1].X - r, burnerP[1].Y - r, 2f * r, 2f * r);
            g.FillEllipse(Brushes.Black, burnerP[2].X - r, burnerP[2].Y - r, 2f * r, 2f * r);
            g.FillEllipse(Brushes.Black, burnerP[3].X - r, burnerP[3].Y - r, 2f * r, 2f * r);

            if (this.Selected)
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
            sbrush.Dispose();
            pen.Dispose();
        }

        protected override void __Draw3D()
        {
            // Teapot position, one fifth of the way along the diagonal from P1 toward P3; with
            // P1=(0,0) and P3=(50,50) that is (10,10).
            Point C = new Point((4 * P1.X + P3.X) / 5, (4 * P1.Y + P3.Y) / 5);
            double x1 = (P1.X - 222) / 200.0;
            double y1 = (P1.Y - 197) / 200.0;
            double x2 = (P2.X - 222) / 200.0;
            double y2 = (P2.Y - 197) / 200.0;
            double x3 = (P3.X - 222) / 200.0;
            double y3 = (P3.Y - 197) / 200.0;
            double x4 = (P4.X - 222) / 200.0;
            double y4 = (P4.Y - 197) / 200.0;
            // C goes through the same shift and 1/200 scale as the corners, so the teapot lands
            // inside the box outline.
            double x5 = ((double)C.X - 222) / 200.0;
            double y5 = ((double)C.Y - 197) / 200.0;
            double tHeight = height / 200.0;

            // Texture 16 covers the P1-P2 face only; the colour set next stays in force for all
            // later faces and the teapot.
            OpenGL.glBindTexture(OpenGL.GL_TEXTURE_2D, RoomItem.parent.glc.view.texture[16]);
            OpenGL.glColor3f(Color.R / 255.0f, Color.G / 255.0f, Color.B / 255.0f);

            OpenGL.glBegin(OpenGL.GL_QUADS);
            OpenGL.glTexCoord2f(0.0f, 0.0f);
            OpenGL.glVertex3f((float)x1, 0.0f, (float)y1);
            OpenGL.glTexCoord2f(1.0f, 0.0f);
            OpenGL.glVertex3f((float)x2, 0.0f, (float)y2);
            OpenGL.glTexCoord2f(1.0f, 1.0f);
            OpenGL.glVertex3f((float)x2, (float)tHeight, (float)y2);
            OpenGL.glTexCoord2f(0.0f, 1.0f);
            OpenGL.glVertex3f((float)x1, (float)tHeight, (float)y1);
            OpenGL.glEnd();

            // Texture 8 then stays bound for the remaining sides and the top, and remains bound
            // while the teapot is drawn.
            OpenGL.glBindTexture(OpenGL.GL_TEXTURE_2D, RoomItem.parent.glc.view.texture[8]);

            OpenGL.glBegin(OpenGL.GL_QUADS);
            OpenGL.glTexCoord2f(0.0f, 0.0f);
            OpenGL.glVertex3f((float)x1, 0.0f, (float)y1);
            OpenGL.glTexCoord2f(1.0f, 0.0f);
            OpenGL.glVertex3f((float)x4, 0.0f, (float)y4);
            OpenGL.glTexCoord2f(1.0f, 1.0f);
            OpenGL.glVertex3f((float)x4, (float)tHeight, (float)y4);
            OpenGL.glTexCoord2f(0.0f, 1.0f);
            OpenGL.glVertex3f((float)x1, (float)tHeight, (float)y1);
            OpenGL.glEnd();

            OpenGL.glBegin(OpenGL.GL_QUADS);
            OpenGL.glTexCoord2f(0.0f, 0.0f);
            OpenGL.glVertex3f((float)x3, 0.0f, (float)y3);
            OpenGL.glTexCoord2f(1.0f, 0.0f);
            OpenGL.glVertex3f((float)x2, 0.0f, (float)y2);
            OpenGL.glTexCoord2f(1.0f, 1.0f);
            OpenGL.glVertex3f((float)x2, (float)tHeight, (float)y2);
            OpenGL.glTexCoord2f(0.0f, 1.0f);
            OpenGL.glVertex3f((float)x3, (float)tHeight, (float)y3);
            OpenGL.glEnd();



            OpenGL.glBegin(OpenGL.GL_QUADS);
            OpenGL.glTexCoord2f(0.0f, 0.0f);
            OpenGL.glVertex3f((float)x4, 0.0f, (float)y4);
            OpenGL.glTexCoord2f(1.0f, 0.0f);
            OpenGL.glVertex3f((float)x3, 0.0f, (float)y3);
            OpenGL.glTexCoord2f(1.0f, 1.0f);
            OpenGL.glVertex3f((float)x3, (float)tHeight, (float)y3);
            OpenGL.glTexCoord2f(0.0f, 1.0f);
            OpenGL.glVertex3f((float)x4, (float)tHeight, (float)y4);
            OpenGL.glEnd();

            OpenGL.glBegin(OpenGL.GL_QUADS);
            OpenGL.glTexCoord2f(0.0f, 0.0f);
            OpenGL.glVertex3f((float)x4, (float)tHeight, (float)y4);
            OpenGL.glTexCoord2f(1.0f, 0.0f);
            OpenGL.glVertex3f((float)x3, (float)tHeight, (float)y3);
            OpenGL.glTexCoord2f(1.0f, 1.0f);
            OpenGL.glVertex3f((float)x2, (float)tHeight, (float)y2);
            OpenGL.glTexCoord2f(0.0f, 1.0f);
            OpenGL.glVertex3f((float)x1, (float)tHeight, (float)y1);
            OpenGL.glEnd();

            // Moves the origin to C at the top height so the teapot of size 0.05 sits on the lid.
            OpenGL.glTranslatef((float)x5, (float)tHeight, (float)y5);
            GLUT.glutSolidTeapot(0.05f);
            // Reverses the translation exactly; without it the offset would carry into every later
            // vertex drawn with this matrix.
            OpenGL.glTranslatef((float)-x5, (float)-tHeight, (float)-y5);
        }
    }
}
