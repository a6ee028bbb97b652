/*
 * Draws a round four-legged table inside the footprint P1–P4. __Draw2D paints a circle of diameter
 * width around the centre of the P1–P3 diagonal, along with the dashed footprint and corner
 * handles. __Draw3D uses the same plan-to-OpenGL mapping as the rectangular table, subtracting 222
 * and 197 and dividing by 200. It draws a thin cylindrical rim, a disk top and four cylindrical
 * legs. Each translation and rotation is undone right after its draw call, so the current matrix
 * is unchanged between parts.
 */
using System.Drawing;
using CsGL.OpenGL;
using System.Drawing.Drawing2D;

namespace RoomAndRoomItems
{
    public class RoundTable : RoundRoomItem
    {
        public RoundTable()
        {
            // Width and depth are equal, so the circle fills the square footprint; height 80
            // becomes 0.4 in GL.
            width = 100;
            depth = 100;
            height = 80;
            Color = Color.Wheat;
        }

        protected override void __Draw2D(Graphics g)
        {
            SolidBrush sb = new SolidBrush(Color);
            Pen p = new Pen(Brushes.Black, 1);
            Point[] r = { P1, P2, P3, P4 };
            // This is integer halving: width 100 gives radius 50 around the midpoint of the
            // diagonal.
            int rd = width / 2;
            Point c = new Point((r[0].X + r[2].X) / 2, (r[0].Y + r[2].Y) / 2);
            g.FillEllipse(sb, c.X - rd, c.Y - rd, 2 * rd, 2 * rd);
            g.DrawEllipse(p, c.X - rd, c.Y - rd, 2 * rd, 2 * rd);
            // The dash style set here stays on the pen, so the outlines of unselected handles are
            // dashed as well.
            p.DashStyle = DashStyle.Dash;
            g.DrawPolygon(p, r);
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
            sb.Dispose();
            p.Dispose();
        }

        protected override void __Draw3D()
        {
            double X1;
            double Y1;
            double X3;
            double Y3;
            double H;
            X1 = (P1.X - 222) / 200.0;
            Y1 = (P1.Y - 197) / 200.0;
            X3 = (P3.X - 222) / 200.0;
            Y3 = (P3.Y - 197) / 200.0;
            H = height / 200.0;
            // The legs start from edge midpoints rather than corners, and each one is moved 1/25
            // toward the midpoint of the opposite edge, so it sits under the round top. Example:
            // P01 (100,0) and P03 (100,200) give P05 = (2500/25, 200/25) = (100, 8).
            Point P01 = new Point((P1.X + P2.X) / 2, (P1.Y + P2.Y) / 2);
            Point P02 = new Point((P2.X + P3.X) / 2, (P2.Y + P3.Y) / 2);
            Point P03 = new Point((P3.X + P4.X) / 2, (P3.Y + P4.Y) / 2);
            Point P04 = new Point((P1.X + P4.X) / 2, (P1.Y + P4.Y) / 2);
            Point P05 = new Point((24 * P01.X + P03.X) / 25, (24 * P01.Y + P03.Y) / 25);
            Point P06 = new Point((24 * P02.X + P04.X) / 25, (24 * P02.Y + P04.Y) / 25);
            Point P07 = new Point((24 * P04.X + P02.X) / 25, (24 * P04.Y + P02.Y) / 25);
            Point P08 = new Point((24 * P03.X + P01.X) / 25, (24 * P03.Y + P01.Y) / 25);
            double x1;
            double y1;
            double x2;
            double y2;
            double x3;
            double y3;
            double x4;
            double y4;
            x1 = (P05.X - 222) / 200.0;
            y1 = (P05.Y - 197) / 200.0;
            x2 = (P06.X - 222) / 200.0;
            y2 = (P06.Y - 197) / 200.0;
            x3 = (P07.X - 222) / 200.0;
            y3 = (P07.Y - 197) / 200.0;
            x4 = (P08.X - 222) / 200.0;
            y4 = (P08.Y - 197) / 200.0;
            float r;
            OpenGL.glBindTexture(OpenGL.GL_TEXTURE_2D, RoomItem.parent.glc.view.texture[0]);
            OpenGL.glColor3f(Color.R / 255.0f, Color.G / 255.0f, Color.B / 255.0f);
            // The top is centred on the midpoint of the P1–P3 diagonal, at height/200 in GL Y.
            OpenGL.glTranslatef((float)(X1 + X3) / 2.0f, height / 200.0f, (float)(Y1 + Y3) / 2.0f);
            OpenGL.glRotatef(90.0f, 1.0f, 0.0f, 0.0f);
            // width/400 equals the 2D radius width/2 after the division by 200: width 100 gives
            // 0.25.
            r = width / 400.0f;
            // After the rotation the rim hangs downward, height/3200 deep: height 80 gives 0.025.
            GLU.gluCylinder(RoomItem.parent.glc.view.quadratic, r, r, height / 3200.0, 32, 32);
            OpenGL.glRotatef(-90.0f, 1.0f, 0.0f, 0.0f);
            OpenGL.glTranslatef((float)-(X1 + X3) / 2.0f, -height / 200.0f, (float)-(Y1 + Y3) / 2.0f);
            OpenGL.glTranslatef((float)(X1 + X3) / 2.0f, height / 200.0f, (float)(Y1 + Y3) / 2.0f);
            OpenGL.glRotatef(90.0f, 1.0f, 0.0f, 0.0f);
            // The disk is drawn at the same centre and rotation as the rim, so it caps the rim's
            // upper edge.
            GLU.gluDisk(RoomItem.parent.glc.view.quadratic, 0, r, 32, 32);
            OpenGL.glRotatef(-90.0f, 1.0f, 0.0f, 0.0f);
            OpenGL.glTranslatef((float)-(X1 + X3) / 2.0f, -height / 200.0f, (float)-(Y1 + Y3) / 2.0f);
            // The leg radius scales with width: width 100 gives 0.0078125.
            r = width / 12800.0f;
            // H2 is the top of each leg, 0.01 below the tabletop, and each cylinder runs down H -
            // 0.01 to the floor.
            float H2 = (float)H - 0.01f;
            OpenGL.glTranslatef((float)x1, H2, (float)y1);
            OpenGL.glRotatef(90.0f, 1.0f, 0.0f, 0.0f);
            GLU.gluCylinder(RoomItem.parent.glc.view.quadratic, r, r, H - 0.01f, 32, 32);
            OpenGL.glRotatef(-90.0f, 1.0f, 0.0f, 0.0f);
            OpenGL.glTranslatef((float)-x1, (float)-(H - 0.01f), (float)-y1);
            OpenGL.glTranslatef((float)x2, H2, (float)y2);
            OpenGL.glRotatef(90.0f, 1.0f, 0.0f, 0.0f);
            GLU.gluCylinder(RoomItem.parent.glc.view.quadratic, r, r, H - 0.01f, 32, 32);
            OpenGL.glRotatef(-90.0f, 1.0f, 0.0f, 0.0f);
            OpenGL.glTranslatef((float)-x2, (float)-(H - 0.01f), (float)-y2);
            OpenGL.glTranslatef((float)x3, H2, (float)y3);
            OpenGL.glRotatef(90.0f, 1.0f, 0.0f, 0.0f);
            GLU.gluCylinder(RoomItem.parent.glc.view.quadratic, r, r, H - 0.01f, 32, 32);
            OpenGL.glRotatef(-90.0f, 1.0f, 0.0f, 0.0f);
            OpenGL.glTranslatef((float)-x3, (float)-(H - 0.01f), (float)-y3);
            OpenGL.glTranslatef((float)x4, H2, (float)y4);
            OpenGL.glRotatef(90.0f, 1.0f, 0.0f, 0.0f);
            GLU.gluCylinder(RoomItem.parent.glc.view.quadratic, r, r, H - 0.01f, 32, 32);
            OpenGL.glRotatef(-90.0f, 1.0f, 0.0f, 0.0f);
            OpenGL.glTranslatef((float)-x4, (float)-(H - 0.01f), (float)-y4);
        }
    }
}
