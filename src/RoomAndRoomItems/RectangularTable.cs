/*
 * Draws a four-legged rectangular table from the four plan corners P1–P4. __Draw2D paints the
 * footprint and corner handles with GDI+. __Draw3D maps the same corners into OpenGL space by
 * subtracting 222 and 197 and dividing by 200, then draws a textured top slab and four cylindrical
 * legs. Each leg is drawn by translating and rotating the current matrix and then undoing both, so
 * the matrix is left as it was found for whatever is drawn next.
 */
using System.Drawing;
using CsGL.OpenGL;

namespace RoomAndRoomItems
{
    public class RectangularTable : RectangularRoomItem
    {
        public RectangularTable()
        {
            // These are in the same plan units that __Draw3D divides by 200, so height 80 becomes
            // 0.4 in GL.
            width = 150;
            depth = 100;
            height = 80;
            Color = Color.Wheat;
        }

        protected override void __Draw2D(Graphics g)
        {
            SolidBrush sb = new SolidBrush(Color);
            Pen p = new Pen(Brushes.Black, 1);
            Point[] r = { P1, P2, P3, P4 };
            g.FillPolygon(sb, r);
            g.DrawPolygon(p, r);
            // A selected item gets filled 7-pixel squares centred on each corner; an unselected
            // one gets hollow squares, which also span 7 pixels because DrawRectangle with size 6
            // draws both edges.
            if (Selected)
            {
                g.FillRectangle(Brushes.Black, r[0].X - 3, r[0].Y - 3, 7, 7);
                g.FillRectangle(Brushes.Black, r[1].X - 3, r[1].Y - 3, 7, 7);
                g.FillRectangle(Brushes.Black, r[2].X - 3, r[2].Y - 3, 7, 7);
                g.FillRectangle(Brushes.Black, r[3].X - 3, r[3].Y - 3, 7, 7);
            }
            else
            {
                g.DrawRectangle(p, r[0].X - 3, r[0].Y - 3, 6, 6);
                g.DrawRectangle(p, r[1].X - 3, r[1].Y - 3, 6, 6);
                g.DrawRectangle(p, r[2].X - 3, r[2].Y - 3, 6, 6);
                g.DrawRectangle(p, r[3].X - 3, r[3].Y - 3, 6, 6);
            }
            // The brush and pen are created on each call, so they are disposed here.
            sb.Dispose();
            p.Dispose();
        }

        protected override void __Draw3D()
        {
            double X1;
            double Y1;
            double X2;
            double Y2;
            double X3;
            double Y3;
            double X4;
            double Y4;
            double H;
            // The plan point (422, 397) maps to (1, 1) in GL X and Z; plan Y becomes GL Z, and
            // height becomes GL Y.
            X1 = (P1.X - 222) / 200.0;
            Y1 = (P1.Y - 197) / 200.0;
            X2 = (P2.X - 222) / 200.0;
            Y2 = (P2.Y - 197) / 200.0;
            X3 = (P3.X - 222) / 200.0;
            Y3 = (P3.Y - 197) / 200.0;
            X4 = (P4.X - 222) / 200.0;
            Y4 = (P4.Y - 197) / 200.0;
            H = height / 200.0;
            // Each leg point is its corner moved 1/25 of the way along the diagonal toward the
            // opposite corner, so the legs sit just inside the top. Example: P1 (100,100) and P3
            // (350,200) give P01 = (2750/25, 2600/25) = (110, 104), using integer division.
            Point P01 = new Point((24 * P1.X + P3.X) / 25, (24 * P1.Y + P3.Y) / 25);
            Point P02 = new Point((24 * P2.X + P4.X) / 25, (24 * P2.Y + P4.Y) / 25);
            Point P03 = new Point((24 * P3.X + P1.X) / 25, (24 * P3.Y + P1.Y) / 25);
            Point P04 = new Point((24 * P4.X + P2.X) / 25, (24 * P4.Y + P2.Y) / 25);
            double x1;
            double y1;
            double x2;
            double y2;
            double x3;
            double y3;
            double x4;
            double y4;
            x1 = (P01.X - 222) / 200.0;
            y1 = (P01.Y - 197) / 200.0;
            x2 = (P02.X - 222) / 200.0;
            y2 = (P02.Y - 197) / 200.0;
            x3 = (P03.X - 222) / 200.0;
            y3 = (P03.Y - 197) / 200.0;
            x4 = (P04.X - 222) / 200.0;
            y4 = (P04.Y - 197) / 200.0;
            // Binds texture 8 from the shared view and tints it with the item Color.
            OpenGL.glBindTexture(OpenGL.GL_TEXTURE_2D, RoomItem.parent.glc.view.texture[8]);
            OpenGL.glColor3f(Color.R / 255.0f, Color.G / 255.0f, Color.B / 255.0f);
            OpenGL.glBegin(OpenGL.GL_POLYGON);
            // The tabletop surface is drawn at height H.
            OpenGL.glTexCoord2f(0, 0); OpenGL.glVertex3f((float)X4, (float)H, (float)Y4);
            OpenGL.glTexCoord2f(1, 0); OpenGL.glVertex3f((float)X3, (float)H, (float)Y3);
            OpenGL.glTexCoord2f(1, 1); OpenGL.glVertex3f((float)X2, (float)H, (float)Y2);
            OpenGL.glTexCoord2f(0, 1); OpenGL.glVertex3f((float)X1, (float)H, (float)Y1);
            OpenGL.glEnd();
            // Four vertical strips 0.01 high along the edges P1–P2, P2–P3, P1–P4 and P4–P3 give
            // the top its edge.
            OpenGL.glBegin(OpenGL.GL_POLYGON);
            OpenGL.glTexCoord2f(0, 0); OpenGL.glVertex3f((float)X1, (float)H - 0.01f, (float)Y1);
            OpenGL.glTexCoord2f(1, 0); OpenGL.glVertex3f((float)X2, (float)H - 0.01f, (float)Y2);
            OpenGL.glTexCoord2f(1, 1); OpenGL.glVertex3f((float)X2, (float)H, (float)Y2);
            OpenGL.glTexCoord2f(0, 1); OpenGL.glVertex3f((float)X1, (float)H, (float)Y1);
            OpenGL.glEnd();
            OpenGL.glBegin(OpenGL.GL_POLYGON);
            OpenGL.glTexCoord2f(0, 0); OpenGL.glVertex3f((float)X2, (float)H - 0.01f, (float)Y2);
            OpenGL.glTexCoord2f(1, 0); OpenGL.glVertex3f((float)X3, (float)H - 0.01f, (float)Y3);
            OpenGL.glTexCoord2f(1, 1); OpenGL.glVertex3f((float)X3, (float)H, (float)Y3);
            OpenGL.glTexCoord2f(0, 1); OpenGL.glVertex3f((float)X2, (float)H, (float)Y2);
            OpenGL.glEnd();
            OpenGL.glBegin(OpenGL.GL_POLYGON);
            OpenGL.glTexCoord2f(0, 0); OpenGL.glVertex3f((float)X1, (float)H - 0.01f, (float)Y1);
            OpenGL.glTexCoord2f(1, 0); OpenGL.glVertex3f((float)X4, (float)H - 0.01f, (float)Y4);
            OpenGL.glTexCoord2f(1, 1); OpenGL.glVertex3f((float)X4, (float)H, (float)Y4);
            OpenGL.glTexCoord2f(0, 1); OpenGL.glVertex3f((float)X1, (float)H, (float)Y1);
            OpenGL.glEnd();
            OpenGL.glBegin(OpenGL.GL_POLYGON);
            OpenGL.glTexCoord2f(0, 0); OpenGL.glVertex3f((float)X4, (float)H - 0.01f, (float)Y4);
            OpenGL.glTexCoord2f(1, 0); OpenGL.glVertex3f((float)X3, (float)H - 0.01f, (float)Y3);
            OpenGL.glTexCoord2f(1, 1); OpenGL.glVertex3f((float)X3, (float)H, (float)Y3);
            OpenGL.glTexCoord2f(0, 1); OpenGL.glVertex3f((float)X4, (float)H, (float)Y4);
            OpenGL.glEnd();
            // The leg radius scales with depth: depth 100 gives 0.0078125.
            float dl = depth / 12800.0f;
            OpenGL.glTranslatef((float)x1, (float)H - 0.01f, (float)y1);

            // Rotating 90 degrees about X turns the cylinder's +Z axis to -Y, so each leg runs
            // from just under the top down H - 0.01 to the floor. The rotation is undone before
            // the translation so the inverse steps are applied in reverse order.
            OpenGL.glRotatef(90.0f, 1.0f, 0.0f, 0.0f);
            GLU.gluCylinder(RoomItem.parent.glc.view.quadratic, dl, dl, H - 0.01f, 32, 32);
            OpenGL.glRotatef(-90.0f, 1.0f, 0.0f, 0.0f);

            OpenGL.glTranslatef((float)-x1, (float)-(H - 0.01f), (float)-y1);

            OpenGL.glTranslatef((float)x2, (float)H - 0.01f, (float)y2);

            OpenGL.glRotatef(90.0f, 1.0f, 0.0f, 0.0f);
            GLU.gluCylinder(RoomItem.parent.glc.view.quadratic, dl, dl, H - 0.01f, 32, 32);
            OpenGL.glRotatef(-90.0f, 1.0f, 0.0f, 0.0f);

            OpenGL.glTranslatef((float)-x2, (float)-(H - 0.01f), (float)-y2);

            OpenGL.glTranslatef((float)x3, (float)H - 0.01f, (float)y3);

            OpenGL.glRotatef(90.0f, 1.0f, 0.0f, 0.0f);
            GLU.gluCylinder(RoomItem.parent.glc.view.quadratic, dl, dl, H - 0.01f, 32, 32);
            OpenGL.glRotatef(-90.0f, 1.0f, 0.0f, 0.0f);

            OpenGL.glTranslatef((float)-x3, (float)-(H - 0.01f), (float)-y3);

            OpenGL.glTranslatef((float)x4, (float)H - 0.01f, (float)y4);

            OpenGL.glRotatef(90.0f, 1.0f, 0.0f, 0.0f);
            GLU.gluCylinder(RoomItem.parent.glc.view.quadratic, dl, dl, H - 0.01f, 32, 32);
            OpenGL.glRotatef(-90.0f, 1.0f, 0.0f, 0.0f);

            OpenGL.glTranslatef((float)-x4, (float)-(H - 0.01f), (float)-y4);
        }
    }
}
