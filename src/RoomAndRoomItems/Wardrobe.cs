/*
 * Defines a wardrobe room item. In the 2D plan it is a filled, outlined quadrilateral with a line
 * near one edge and corner handles. In the 3D view it is a box running from the floor up to height
 * / 200. Corners P1 to P4 come from the base class and map to x = (X - 222) / 200 and z = (Y -
 * 197) / 200. The P1-P2 face uses texture 12, the other three sides and the top use texture 8, and
 * no bottom face is drawn.
 */
using System.Drawing;
using CsGL.OpenGL;

namespace RoomAndRoomItems
{
    public class Wardrobe : RectangularRoomItem
    {
        /// <summary>
        /// The default size is 100 by 60 by 180, in wheat; the 180 height gives a top at y = 0.9.
        /// </summary>
        public Wardrobe()
            : base()
        {
            this.width = 100;
            this.depth = 60;
            this.height = 180;
            this.Color = System.Drawing.Color.Wheat;
        }

        protected override void __Draw2D(Graphics g)
        {
            SolidBrush b = new SolidBrush(Color);
            Pen p = new Pen(Brushes.Black, 1);
            Point[] Corners = new Point[] { P1, P2, P3, P4 };
            // A and C sit 1/5 of the way along the P2-P3 and P1-P4 edges, measured from P2 and
            // from P1. For example, P1 = (0, 0) and P4 = (0, 60) give C = (0, 12).
            Point A = new Point((4 * P2.X + P3.X) / 5, (4 * P2.Y + P3.Y) / 5);
            Point C = new Point((4 * P1.X + P4.X) / 5, (4 * P1.Y + P4.Y) / 5);
            g.FillPolygon(b, Corners);
            g.DrawPolygon(p, Corners);
            g.DrawLine(p, A, C);
            // Solid 7 by 7 handles when selected, hollow 6 by 6 outlines otherwise, each placed at
            // corner minus 3.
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
            // For example, P3 = (322, 297) maps to x3 = 0.5 and z3 = 0.5.
            double x1 = (P1.X - 222) / 200.0, z1 = (P1.Y - 197) / 200.0;
            double x2 = (P2.X - 222) / 200.0, z2 = (P2.Y - 197) / 200.0;
            double x3 = (P3.X - 222) / 200.0, z3 = (P3.Y - 197) / 200.0;
            double x4 = (P4.X - 222) / 200.0, z4 = (P4.Y - 197) / 200.0;
            double y = height / 200.0;

            // The P1-P2 face gets its own texture, bound just before its quad and swapped to
            // texture 8 right after it.
            OpenGL.glBindTexture(OpenGL.GL_TEXTURE_2D, RoomItem.parent.glc.view.texture[12]);
            OpenGL.glColor3f((float)Color.R / 255f, (float)Color.G / 255f, (float)Color.B / 255f);
            OpenGL.glBegin(OpenGL.GL_QUADS);
            OpenGL.glTexCoord2f(0, 0); OpenGL.glVertex3f((float)x1, 0, (float)z1);
            OpenGL.glTexCoord2f(1, 0); OpenGL.glVertex3f((float)x2, 0, (float)z2);
            OpenGL.glTexCoord2f(1, 1); OpenGL.glVertex3f((float)x2, (float)y, (float)z2);
            OpenGL.glTexCoord2f(0, 1); OpenGL.glVertex3f((float)x1, (float)y, (float)z1);
            OpenGL.glEnd();
            OpenGL.glBindTexture(OpenGL.GL_TEXTURE_2D, RoomItem.parent.glc.view.texture[8]);

            // Sides P1-P4, P3-P2 and P4-P3, each from the floor at 0 up to y.
            OpenGL.glBegin(OpenGL.GL_QUADS);
            OpenGL.glTexCoord2f(0, 0); OpenGL.glVertex3f((float)x1, 0, (float)z1);
            OpenGL.glTexCoord2f(1, 0); OpenGL.glVertex3f((float)x4, 0, (float)z4);
            OpenGL.glTexCoord2f(1, 1); OpenGL.glVertex3f((float)x4, (float)y, (float)z4);
            OpenGL.glTexCoord2f(0, 1); OpenGL.glVertex3f((float)x1, (float)y, (float)z1);
            OpenGL.glEnd();
            OpenGL.glBegin(OpenGL.GL_QUADS);
            OpenGL.glTexCoord2f(0, 0); OpenGL.glVertex3f((float)x3, 0, (float)z3);
            OpenGL.glTexCoord2f(1, 0); OpenGL.glVertex3f((float)x2, 0, (float)z2);
            OpenGL.glTexCoord2f(1, 1); OpenGL.glVertex3f((float)x2, (float)y, (float)z2);
            OpenGL.glTexCoord2f(0, 1); OpenGL.glVertex3f((float)x3, (float)y, (float)z3);
            OpenGL.glEnd();
            OpenGL.glBegin(OpenGL.GL_QUADS);
            OpenGL.glTexCoord2f(0, 0); OpenGL.glVertex3f((float)x4, 0, (float)z4);
            OpenGL.glTexCoord2f(1, 0); OpenGL.glVertex3f((float)x3, 0, (float)z3);
            OpenGL.glTexCoord2f(1, 1); OpenGL.glVertex3f((float)x3, (float)y, (float)z3);
            OpenGL.glTexCoord2f(0, 1); OpenGL.glVertex3f((float)x4, (float)y, (float)z4);
            OpenGL.glEnd();
            // Top face at y, wound P4, P3, P2, P1, with texture coordinates 0 to 1.
            OpenGL.glBegin(OpenGL.GL_QUADS);
            OpenGL.glTexCoord2f(0, 0); OpenGL.glVertex3f((float)x4, (float)y, (float)z4);
            OpenGL.glTexCoord2f(1, 0); OpenGL.glVertex3f((float)x3, (float)y, (float)z3);
            OpenGL.glTexCoord2f(1, 1); OpenGL.glVertex3f((float)x2, (float)y, (float)z2);
            OpenGL.glTexCoord2f(0, 1); OpenGL.glVertex3f((float)x1, (float)y, (float)z1);
            OpenGL.glEnd();
        }
    }
}
