/*
 * Defines a straight chair room item built from the inherited corner points P1–P4. __Draw2D draws
 * it as a hatched plan symbol, and __Draw3D draws it as an OpenGL model. The model is a thin seat
 * slab at half height, a backrest panel along edge P4–P3 that reaches full height, and four
 * cylinder legs placed just inside the corners. Plan points map into OpenGL space the same way as
 * the armchair's. Each leg is placed by changing the current matrix and then exactly undoing that
 * change.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using CsGL.OpenGL;
using System.Drawing.Imaging;

namespace RoomAndRoomItems
{
    public class Chair : RectangularRoomItem
    {
        /// <summary>
        /// Default size; height 90 gives h = 0.45 in __Draw3D, which puts the seat top at 0.225.
        /// </summary>
        public Chair()
        {
            width = 45;
            depth = 50;
            height = 90;
            Color = Color.LightSalmon;
        }

        protected override void __Draw2D(Graphics g)
        {
            HatchBrush HB = new HatchBrush(HatchStyle.DottedDiamond, Color.Black, Color);
            HatchBrush HB2 = new HatchBrush(HatchStyle.OutlinedDiamond, Color.Black, Color);
            Pen Pen = new Pen(Brushes.Black, 1);

            Point[] P = { P1, P2, P3, P4 };
            // PP1 and PP2 lie one fifth of the way from P4 toward P1 and from P3 toward P2; the
            // line drawn between them marks off the area along edge P4–P3 in the plan symbol.
            Point PP1 = new Point((4 * P4.X + P1.X) / 5, (4 * P4.Y + P1.Y) / 5);
            Point PP2 = new Point((4 * P3.X + P2.X) / 5, (4 * P3.Y + P2.Y) / 5);
            Point[] PT = { P4, P3, PP1, PP2 };

            // Base fill first, then the second hatch over PT, then the outlines, so the later
            // strokes stay visible.
            g.FillPolygon(HB, P);
            g.FillPolygon(HB2, PT);
            g.DrawPolygon(Pen, P);
            g.DrawLine(Pen, PP1, PP2);

            // A selected chair gets filled 7×7 handle squares at its corners; otherwise 6×6
            // outlines cover the same span.
            if (Selected)
            {
                g.FillRectangle(Brushes.Black, P[0].X - 3, P[0].Y - 3, 7, 7);
                g.FillRectangle(Brushes.Black, P[1].X - 3, P[1].Y - 3, 7, 7);
                g.FillRectangle(Brushes.Black, P[2].X - 3, P[2].Y - 3, 7, 7);
                g.FillRectangle(Brushes.Black, P[3].X - 3, P[3].Y - 3, 7, 7);
            }
            else
            {
                g.DrawRectangle(Pen, P[0].X - 3, P[0].Y - 3, 6, 6);
                g.DrawRectangle(Pen, P[1].X - 3, P[1].Y - 3, 6, 6);
                g.DrawRectangle(Pen, P[2].X - 3, P[2].Y - 3, 6, 6);
                g.DrawRectangle(Pen, P[3].X - 3, P[3].Y - 3, 6, 6);
            }
            HB.Dispose();
            HB2.Dispose();
            Pen.Dispose();
        }

        protected override void __Draw3D()
        {
            // Same mapping as the armchair: x = (X - 222) / 200 and z = (Y - 197) / 200, with h =
            // height / 200 as the vertical size.
            double d1x = (P1.X - 222) / 200.0;
            double d1y = (P1.Y - 197) / 200.0;
            double d2x = (P2.X - 222) / 200.0;
            double d2y = (P2.Y - 197) / 200.0;
            double d3x = (P3.X - 222) / 200.0;
            double d3y = (P3.Y - 197) / 200.0;
            double d4x = (P4.X - 222) / 200.0;
            double d4y = (P4.Y - 197) / 200.0;
            double h = height / 200.0;

            // Leg positions: each FPoint lies one twenty-fifth of the way along a diagonal from
            // its corner toward the opposite corner. For example, P1=(0,0) and P3=(50,50) give
            // FPoint1=(2,2), so each leg stands just inside the footprint.
            Point FPoint1 = new Point((24 * P1.X + P3.X) / 25, (24 * P1.Y + P3.Y) / 25);
            Point FPoint2 = new Point((24 * P2.X + P4.X) / 25, (24 * P2.Y + P4.Y) / 25);
            Point FPoint3 = new Point((24 * P3.X + P1.X) / 25, (24 * P3.Y + P1.Y) / 25);
            Point FPoint4 = new Point((24 * P4.X + P2.X) / 25, (24 * P4.Y + P2.Y) / 25);

            double f1x = (FPoint1.X - 222) / 200.0;
            double f1y = (FPoint1.Y - 197) / 200.0;
            double f2x = (FPoint2.X - 222) / 200.0;
            double f2y = (FPoint2.Y - 197) / 200.0;
            double f3x = (FPoint3.X - 222) / 200.0;
            double f3y = (FPoint3.Y - 197) / 200.0;
            double f4x = (FPoint4.X - 222) / 200.0;
            double f4y = (FPoint4.Y - 197) / 200.0;

            // Texture slot 8 is bound for every face. The seat is a slab 0.01 thick with its top
            // at h/2, and these side strips run from h/2 - 0.01 up to h/2.
            OpenGL.glBindTexture(GL.GL_TEXTURE_2D, parent.glc.view.texture[8]);
            OpenGL.glColor3f(Color.R / 255f, Color.G / 255f, Color.B / 255f);
            OpenGL.glBegin(GL.GL_POLYGON);
            OpenGL.glTexCoord2f(0, 0);
            OpenGL.glVertex3f((float)d1x, (float)h / 2 - (float).01, (float)d1y);
            OpenGL.glTexCoord2f(1, 0);
            OpenGL.glVertex3f((float)d2x, (float)h / 2 - (float).01, (float)d2y);
            OpenGL.glTexCoord2f(1, 1);
            OpenGL.glVertex3f((float)d2x, (float)h / 2, (float)d2y);
            OpenGL.glTexCoord2f(0, 1);
            OpenGL.glVertex3f((float)d1x, (float)h / 2, (float)d1y);
            OpenGL.glEnd();

            OpenGL.glBegin(GL.GL_POLYGON);
            OpenGL.glTexCoord2f(0, 0);
            OpenGL.glVertex3f((float)d1x, (float)h / 2 - (float).01, (float)d1y);
            OpenGL.glTexCoord2f(1, 0);
            OpenGL.glVertex3f((float)d4x, (float)h / 2 - (float).01, (float)d4y);
            OpenGL.glTexCoord2f(1, 1);
            OpenGL.glVertex3f((float)d4x, (float)h / 2, (float)d4y);
            OpenGL.glTexCoord2f(0, 1);
            OpenGL.glVertex3f((float)d1x, (float)h / 2, (float)d1y);
            OpenGL.glEnd();

            OpenGL.glBegin(GL.GL_POLYGON);
            OpenGL.glTexCoord2f(0, 0);
            OpenGL.glVertex3f((float)d3x, (float)h / 2 - (float).01, (float)d3y);
            OpenGL.glTexCoord2f(1, 0);
            OpenGL.glVertex3f((float)d2x, (float)h / 2 - (float).01, (float)d2y);
            OpenGL.glTexCoord2f(1, 1);
            OpenGL.glVertex3f((float)d2x, (float)h / 2, (float)d2y);
            OpenGL.glTexCoord2f(0, 1);
            OpenGL.glVertex3f((float)d3x, (float)h / 2, (float)d3y);
            OpenGL.glEnd();

            // On edge D4–D3 the face instead runs from the slab bottom up to h, forming the
            // backrest panel.
            OpenGL.glBegin(GL.GL_POLYGON);
            OpenGL.glTexCoord2f(0, 0);
            OpenGL.glVertex3f((float)d4x, (float)h / 2 - (float).01, (float)d4y);
            OpenGL.glTexCoord2f(1, 0);
            OpenGL.glVertex3f((float)d3x, (float)h / 2 - (float).01, (float)d3y);
            OpenGL.glTexCoord2f(1, 1);
            OpenGL.glVertex3f((float)d3x, (float)h, (float)d3y);
            OpenGL.glTexCoord2f(0, 1);
            OpenGL.glVertex3f((float)d4x, (float)h, (float)d4y);
            OpenGL.glEnd();

            // Seat top at h/2, covering the whole footprint.
            OpenGL.glBegin(GL.GL_POLYGON);
            OpenGL.glTexCoord2f(0, 0);
            OpenGL.glVertex3f((float)d4x, (float)h / 2, (float)d4y);
            OpenGL.glTexCoord2f(1, 0);
            OpenGL.glVertex3f((float)d3x, (float)h / 2, (float)d3y);
            OpenGL.glTexCoord2f(1, 1);
            OpenGL.glVertex3f((float)d2x, (float)h / 2, (float)d2y);
            OpenGL.glTexCoord2f(0, 1);
            OpenGL.glVertex3f((float)d1x, (float)h / 2, (float)d1y);
            OpenGL.glEnd();

            // Leg radius scales with width: the default 45 gives about 0.007 units.
            float r = width / 6400f;
            // For each leg, move to the leg point at the underside of the seat and rotate +90°
            // about x. gluCylinder builds along +z, and after this turn it extends down the −y
            // axis. Its length of h/2 - 0.01 makes it end at y = 0.
            OpenGL.glTranslatef((float)f1x, (float)h / 2 - (float).01, (float)f1y);
            OpenGL.glRotatef(90, 1, 0, 0);

            GLU.gluCylinder(parent.glc.view.quadratic, r, r, h / 2 - (float).01, 32, 32);

            // Undo the rotation first, then the translation, returning the matrix to its state
            // before this leg; leaving either in place would shift every later leg and anything
            // drawn after this method.
            OpenGL.glRotatef(-90, 1, 0, 0);
            OpenGL.glTranslatef((float)-f1x, (float)-(h / 2 - (float).01), (float)-f1y);
            OpenGL.glTranslatef((float)f2x, (float)h / 2 - (float).01, (float)f2y);
            OpenGL.glRotatef(90, 1, 0, 0);
            GLU.gluCylinder(parent.glc.view.quadratic, r, r, h / 2 - (float).01, 32, 32);

            OpenGL.glRotatef(-90, 1, 0, 0);
            OpenGL.glTranslatef((float)-f2x, (float)-(h / 2 - (float).01), (float)-f2y);

            OpenGL.glTranslatef((float)f3x, (float)h / 2 - (float).01, (float)f3y);
            OpenGL.glRotatef(90, 1, 0, 0);
            GLU.gluCylinder(parent.glc.view.quadratic, r, r, h / 2 - (float).01, 32, 32);

            OpenGL.glRotatef(-90, 1, 0, 0);
            OpenGL.glTranslatef((float)-f3x, (float)-(h / 2 - (float).01), (float)-f3y);

            OpenGL.glTranslatef((float)f4x, (float)h / 2 - (float).01, (float)f4y);
            OpenGL.glRotatef(90, 1, 0, 0);
            GLU.gluCylinder(parent.glc.view.quadratic, r, r, h / 2 - (float).01, 32, 32);

            // The last leg is undone the same way, so the method leaves the current matrix as it
            // found it, apart from float rounding.
            OpenGL.glRotatef(-90, 1, 0, 0);
            OpenGL.glTranslatef((float)-f4x, (float)-(h / 2 - (float).01), (float)-f4y);
        }
    }
}
