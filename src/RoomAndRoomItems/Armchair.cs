/*
 * Defines an armchair room item that draws itself two ways from the same four inherited corner
 * points P1–P4. __Draw2D paints a hatched floor-plan symbol with GDI+. __Draw3D emits textured
 * OpenGL quads for the seat, two armrests and the backrest. Both methods derive the same six inner
 * points by weighted integer averaging of the corners, so the plan symbol and the 3D model line
 * up. The constructor only sets the default size and colour.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using CsGL.OpenGL;
using System.Drawing.Imaging;

namespace RoomAndRoomItems
{
    public class Armchair : RectangularRoomItem
    {
        /// <summary>
        /// Default dimensions in the same units as the corner coordinates; width and depth are not
        /// read in this class, while height sets every vertical size in __Draw3D (h = height /
        /// 200).
        /// </summary>
        public Armchair()
        {
            width = 80;
            depth = 90;
            height = 100;
            Color = Color.Salmon;
        }

        /// <summary>
        /// Builds the plan symbol. The whole footprint is filled with a dotted hatch, then the two
        /// armrests and the backrest strip are painted over with a coarser hatch and outlined. The
        /// brushes and pen are created on every call and disposed at the end.
        /// </summary>
        protected override void __Draw2D(Graphics g)
        {
            HatchBrush HB = new HatchBrush(HatchStyle.DottedDiamond, Color.Black, Color);
            HatchBrush HB2 = new HatchBrush(HatchStyle.OutlinedDiamond, Color.Black, Color);
            Pen Pen = new Pen(Brushes.Black, 1);

            Point[] P = { P1, P2, P3, P4 };
            // PP1 and PP2 lie one sixth of the way in from each end of edge P1–P2; PP3 and PP4 lie
            // one fifth of the way from P4 toward P1 and from P3 toward P2. Example: P1=(0,0),
            // P2=(60,0), P3=(60,50), P4=(0,50) gives PP1=(10,0), PP2=(50,0), PP3=(0,40),
            // PP4=(60,40). Integer division truncates, so odd sizes shift these points by up to a
            // pixel.
            Point PP1 = new Point((5 * P1.X + P2.X) / 6, (5 * P1.Y + P2.Y) / 6);
            Point PP2 = new Point((5 * P2.X + P1.X) / 6, (5 * P2.Y + P1.Y) / 6);
            Point PP3 = new Point((4 * P4.X + P1.X) / 5, (4 * P4.Y + P1.Y) / 5);
            Point PP4 = new Point((4 * P3.X + P2.X) / 5, (4 * P3.Y + P2.Y) / 5);
            // PP5 and PP6 repeat the one-sixth split along segment PP3–PP4, which gives (10,40)
            // and (50,40) in the example, so the inner armrest edges line up with PP1 and PP2.
            Point PP5 = new Point((5 * PP3.X + PP4.X) / 6, (5 * PP3.Y + PP4.Y) / 6);
            Point PP6 = new Point((5 * PP4.X + PP3.X) / 6, (5 * PP4.Y + PP3.Y) / 6);
            // P1v and P2v are the armrest quads on the P1 and P2 sides; PT is the strip between
            // edge P4–P3 and segment PP3–PP4.
            Point[] P1v = { P1, PP1, PP5, PP3 };
            Point[] P2v = { P2, PP4, PP6, PP2 };
            Point[] PT = { P4, P3, PP4, PP3 };

            // Order matters: the base fill goes first so the armrest and backrest fills cover it,
            // and the outlines come last so no fill hides them.
            g.FillPolygon(HB, P);
            g.FillPolygon(HB2, P1v);
            g.FillPolygon(HB2, P2v);
            g.FillPolygon(HB2, PT);
            g.DrawPolygon(Pen, P);
            g.DrawLine(Pen, PP3, PP4);
            g.DrawLine(Pen, PP1, PP5);
            g.DrawLine(Pen, PP2, PP6);

            //Draw Handle Points
            if (Selected)
            {
                // Handles sit roughly centred on each corner: a selected item gets filled 7×7
                // squares starting 3 pixels up and left of the corner.
                g.FillRectangle(Brushes.Black, P[0].X - 3, P[0].Y - 3, 7, 7);
                g.FillRectangle(Brushes.Black, P[1].X - 3, P[1].Y - 3, 7, 7);
                g.FillRectangle(Brushes.Black, P[2].X - 3, P[2].Y - 3, 7, 7);
                g.FillRectangle(Brushes.Black, P[3].X - 3, P[3].Y - 3, 7, 7);
            }
            else
            {
                // Unselected corners get outlines instead; DrawRectangle with size 6 spans the
                // same 7 pixels as the filled squares.
                g.DrawRectangle(Pen, P[0].X - 3, P[0].Y - 3, 6, 6);
                g.DrawRectangle(Pen, P[1].X - 3, P[1].Y - 3, 6, 6);
                g.DrawRectangle(Pen, P[2].X - 3, P[2].Y - 3, 6, 6);
                g.DrawRectangle(Pen, P[3].X - 3, P[3].Y - 3, 6, 6);
            }
            HB.Dispose();
            HB2.Dispose();
            Pen.Dispose();
        }

        /// <summary>
        /// Draws the armchair as textured quads. A plan point (X, Y) maps to OpenGL x = (X - 222) /
        /// 200 and z = (Y - 197) / 200, with the vertical y set per face; for example X=422, Y=397
        /// gives x=1.0, z=1.0. Each face is its own glBegin/glEnd pair, and no matrix is changed.
        /// </summary>
        protected override void __Draw3D()
        {
            // B1–B6 use the same weights as PP1–PP6 in __Draw2D, so each 3D part sits over the
            // matching hatched area of the plan symbol.
            Point B1 = new Point((P2.X + 5 * P1.X) / 6, (P2.Y + 5 * P1.Y) / 6);
            Point B2 = new Point((P1.X + 5 * P2.X) / 6, (P1.Y + 5 * P2.Y) / 6);
            Point B3 = new Point((P1.X + 4 * P4.X) / 5, (P1.Y + 4 * P4.Y) / 5);
            Point B4 = new Point((P2.X + 4 * P3.X) / 5, (P2.Y + 4 * P3.Y) / 5);
            Point B5 = new Point((B4.X + 5 * B3.X) / 6, (B4.Y + 5 * B3.Y) / 6);
            Point B6 = new Point((B3.X + 5 * B4.X) / 6, (B3.Y + 5 * B4.Y) / 6);

            double d1x = (P1.X - 222) / 200.0;
            double d1y = (P1.Y - 197) / 200.0;
            double d2x = (P2.X - 222) / 200.0;
            double d2y = (P2.Y - 197) / 200.0;
            double d3x = (P3.X - 222) / 200.0;
            double d3y = (P3.Y - 197) / 200.0;
            double d4x = (P4.X - 222) / 200.0;
            double d4y = (P4.Y - 197) / 200.0;
            double b1x = (B1.X - 222) / 200.0;
            double b1y = (B1.Y - 197) / 200.0;
            double b2x = (B2.X - 222) / 200.0;
            double b2y = (B2.Y - 197) / 200.0;
            double b3x = (B3.X - 222) / 200.0;
            double b3y = (B3.Y - 197) / 200.0;
            double b4x = (B4.X - 222) / 200.0;
            double b4y = (B4.Y - 197) / 200.0;
            double b5x = (B5.X - 222) / 200.0;
            double b5y = (B5.Y - 197) / 200.0;
            double b6x = (B6.X - 222) / 200.0;
            double b6y = (B6.Y - 197) / 200.0;
            // h scales height the same way as the plan coordinates. With the default height 100, h
            // = 0.5, so the seat top is at 0.25, the armrest tops at 0.375 and the backrest top at
            // 0.5.
            double h = height / 200.0;

            // Texture slot 6 of the view's texture array is bound once and used for every face
            // below; the current colour is Color, with each 0–255 channel scaled to 0–1.
            OpenGL.glBindTexture(GL.GL_TEXTURE_2D, parent.glc.view.texture[6]);
            OpenGL.glColor3f(Color.R / 255f, Color.G / 255f, Color.B / 255f);
            // Front of the seat between the armrests, running along B1–B2 from the floor (y = 0)
            // up to h/2.
            OpenGL.glBegin(GL.GL_POLYGON);
            OpenGL.glTexCoord2f(0, 0);
            OpenGL.glVertex3f((float)b1x, 0, (float)b1y);
            OpenGL.glTexCoord2f(1, 0);
            OpenGL.glVertex3f((float)b2x, 0, (float)b2y);
            OpenGL.glTexCoord2f(1, 1);
            OpenGL.glVertex3f((float)b2x, (float)h / 2, (float)b2y);
            OpenGL.glTexCoord2f(0, 1);
            OpenGL.glVertex3f((float)b1x, (float)h / 2, (float)b1y);
            OpenGL.glEnd();

            // Seat top at h/2, bounded by B1 and B2 and by the armrest inner corners B6 and B5.
            OpenGL.glBegin(GL.GL_POLYGON);
            OpenGL.glTexCoord2f(0, 0);
            OpenGL.glVertex3f((float)b1x, (float)h / 2, (float)b1y);
            OpenGL.glTexCoord2f(1, 0);
            OpenGL.glVertex3f((float)b2x, (float)h / 2, (float)b2y);
            OpenGL.glTexCoord2f(1, 1);
            OpenGL.glVertex3f((float)b6x, (float)h / 2, (float)b6y);
            OpenGL.glTexCoord2f(0, 1);
            OpenGL.glVertex3f((float)b5x, (float)h / 2, (float)b5y);
            OpenGL.glEnd();

            // The next four faces form the armrest on the P1 side, 3h/4 tall: the outer side along
            // B3–D1, the inner side B5–B1, the top, and the front.
            OpenGL.glBegin(GL.GL_POLYGON);
            OpenGL.glTexCoord2f(0, 0);
            OpenGL.glVertex3f((float)b3x, 0, (float)b3y);
            OpenGL.glTexCoord2f(1, 0);
            OpenGL.glVertex3f((float)d1x, 0, (float)d1y);
            OpenGL.glTexCoord2f(1, 1);
            OpenGL.glVertex3f((float)d1x, (float)(3 * h / 4), (float)d1y);
            OpenGL.glTexCoord2f(0, 1);
            OpenGL.glVertex3f((float)b3x, (float)(3 * h / 4), (float)b3y);
            OpenGL.glEnd();

            OpenGL.glBegin(GL.GL_POLYGON);
            OpenGL.glTexCoord2f(0, 0);
            OpenGL.glVertex3f((float)b5x, 0, (float)b5y);
            OpenGL.glTexCoord2f(1, 0);
            OpenGL.glVertex3f((float)b1x, 0, (float)b1y);
            OpenGL.glTexCoord2f(1, 1);
            OpenGL.glVertex3f((float)b1x, (float)(3 * h / 4), (float)b1y);
            OpenGL.glTexCoord2f(0, 1);
            OpenGL.glVertex3f((float)b5x, (float)(3 * h / 4), (float)b5y);
            OpenGL.glEnd();

            OpenGL.glBegin(GL.GL_POLYGON);
            OpenGL.glTexCoord2f(0, 0);
            OpenGL.glVertex3f((float)b3x, (float)(3 * h / 4), (float)b3y);
            OpenGL.glTexCoord2f(1, 0);
            OpenGL.glVertex3f((float)d1x, (float)(3 * h / 4), (float)d1y);
            OpenGL.glTexCoord2f(1, 1);
            OpenGL.glVertex3f((float)b1x, (float)(3 * h / 4), (float)b1y);
            OpenGL.glTexCoord2f(0, 1);
            OpenGL.glVertex3f((float)b5x, (float)(3 * h / 4), (float)b5y);
            OpenGL.glEnd();

            // The armrest front is narrow, so only a quarter of the texture's width is mapped
            // across it, which keeps the texture from looking squeezed.
            OpenGL.glBegin(GL.GL_POLYGON);
            OpenGL.glTexCoord2f(0, 0);
            OpenGL.glVertex3f((float)d1x, 0, (float)d1y);
            OpenGL.glTexCoord2f((float)0.25, 0);
            OpenGL.glVertex3f((float)b1x, 0, (float)b1y);
            OpenGL.glTexCoord2f((float)0.25, 1);
            OpenGL.glVertex3f((float)b1x, (float)(3 * h / 4), (float)b1y);
            OpenGL.glTexCoord2f(0, 1);
            OpenGL.glVertex3f((float)d1x, (float)(3 * h / 4), (float)d1y);
            OpenGL.glEnd();

            // The same four faces for the armrest on the P2 side: inner side B6–B2, outer side
            // D2–B4, top, then the narrow front.
            OpenGL.glBegin(GL.GL_POLYGON);
            OpenGL.glTexCoord2f(0, 0);
            OpenGL.glVertex3f((float)b6x, 0, (float)b6y);
            OpenGL.glTexCoord2f(1, 0);
            OpenGL.glVertex3f((float)b2x, 0, (float)b2y);
            OpenGL.glTexCoord2f(1, 1);
            OpenGL.glVertex3f((float)b2x, (float)(3 * h / 4), (float)b2y);
            OpenGL.glTexCoord2f(0, 1);
            OpenGL.glVertex3f((float)b6x, (float)(3 * h / 4), (float)b6y);
            OpenGL.glEnd();

            OpenGL.glBegin(GL.GL_POLYGON);
            OpenGL.glTexCoord2f(0, 0);
            OpenGL.glVertex3f((float)d2x, 0, (float)d2y);
            OpenGL.glTexCoord2f(1, 0);
            OpenGL.glVertex3f((float)b4x, 0, (float)b4y);
            OpenGL.glTexCoord2f(1, 1);
            OpenGL.glVertex3f((float)b4x, (float)(3 * h / 4), (float)b4y);
            OpenGL.glTexCoord2f(0, 1);
            OpenGL.glVertex3f((float)d2x, (float)(3 * h / 4), (float)d2y);
            OpenGL.glEnd();

            OpenGL.glBegin(GL.GL_POLYGON);
            OpenGL.glTexCoord2f(0, 0);
            OpenGL.glVertex3f((float)b6x, (float)(3 * h / 4), (float)b6y);
            OpenGL.glTexCoord2f(1, 0);
            OpenGL.glVertex3f((float)b2x, (float)(3 * h / 4), (float)b2y);
            OpenGL.glTexCoord2f(1, 1);
            OpenGL.glVertex3f((float)d2x, (float)(3 * h / 4), (float)d2y);
            OpenGL.glTexCoord2f(0, 1);
            OpenGL.glVertex3f((float)b4x, (float)(3 * h / 4), (float)b4y);
            OpenGL.glEnd();

            OpenGL.glBegin(GL.GL_POLYGON);
            OpenGL.glTexCoord2f(0, 0);
            OpenGL.glVertex3f((float)b2x, 0, (float)b2y);
            OpenGL.glTexCoord2f((float)0.25, 0);
            OpenGL.glVertex3f((float)d2x, 0, (float)d2y);
            OpenGL.glTexCoord2f((float)0.25, 1);
            OpenGL.glVertex3f((float)d2x, (float)(3 * h / 4), (float)d2y);
            OpenGL.glTexCoord2f(0, 1);
            OpenGL.glVertex3f((float)b2x, (float)(3 * h / 4), (float)b2y);
            OpenGL.glEnd();

            //Oben
            OpenGL.glBegin(GL.GL_POLYGON);
            // Backrest top at the full height h, spanning B3–B4 and the rear corners D3 and D4;
            // only a quarter of the texture's height is used because the backrest is shallow.
            OpenGL.glTexCoord2f(0, 0);
            OpenGL.glVertex3f((float)b3x, (float)h, (float)b3y);
            OpenGL.glTexCoord2f(1, 0);
            OpenGL.glVertex3f((float)b4x, (float)h, (float)b4y);
            OpenGL.glTexCoord2f(1, (float)0.25);
            OpenGL.glVertex3f((float)d3x, (float)h, (float)d3y);
            OpenGL.glTexCoord2f(0, (float)0.25);
            OpenGL.glVertex3f((float)d4x, (float)h, (float)d4y);
            OpenGL.glEnd();

            // Front of the backrest along B3–B4, from the floor to h, standing behind the seat and
            // armrests and rising above them.
            OpenGL.glBegin(GL.GL_POLYGON);
            OpenGL.glTexCoord2f(0, 0);
            OpenGL.glVertex3f((float)b3x, 0, (float)b3y);
            OpenGL.glTexCoord2f(1, 0);
            OpenGL.glVertex3f((float)b4x, 0, (float)b4y);
            OpenGL.glTexCoord2f(1, 1);
            OpenGL.glVertex3f((float)b4x, (float)h, (float)b4y);
            OpenGL.glTexCoord2f(0, 1);
            OpenGL.glVertex3f((float)b3x, (float)h, (float)b3y);
            OpenGL.glEnd();

            // Rear face along D4–D3, followed by the two narrow backrest ends, each mapped with a
            // quarter of the texture width.
            OpenGL.glBegin(GL.GL_POLYGON);
            OpenGL.glTexCoord2f(0, 0);
            OpenGL.glVertex3f((float)d4x, 0, (float)d4y);
            OpenGL.glTexCoord2f(1, 0);
            OpenGL.glVertex3f((float)d3x, 0, (float)d3y);
            OpenGL.glTexCoord2f(1, 1);
            OpenGL.glVertex3f((float)d3x, (float)h, (float)d3y);
            OpenGL.glTexCoord2f(0, 1);
            OpenGL.glVertex3f((float)d4x, (float)h, (float)d4y);
            OpenGL.glEnd();

            OpenGL.glBegin(GL.GL_POLYGON);
            OpenGL.glTexCoord2f(0, 0);
            OpenGL.glVertex3f((float)b4x, 0, (float)b4y);
            OpenGL.glTexCoord2f(0.25f, 0);
            OpenGL.glVertex3f((float)d3x, 0, (float)d3y);
            OpenGL.glTexCoord2f(0.25f, 1);
            OpenGL.glVertex3f((float)d3x, (float)h, (float)d3y);
            OpenGL.glTexCoord2f(0, 1);
            OpenGL.glVertex3f((float)b4x, (float)h, (float)b4y);
            OpenGL.glEnd();

            OpenGL.glBegin(GL.GL_POLYGON);
            OpenGL.glTexCoord2f(0, 0);
            OpenGL.glVertex3f((float)d4x, 0, (float)d4y);
            OpenGL.glTexCoord2f(0.25f, 0);
            OpenGL.glVertex3f((float)b3x, 0, (float)b3y);
            OpenGL.glTexCoord2f(0.25f, 1);
            OpenGL.glVertex3f((float)b3x, (float)h, (float)b3y);
            OpenGL.glTexCoord2f(0, 1);
            OpenGL.glVertex3f((float)d4x, (float)h, (float)d4y);
            OpenGL.glEnd();
        }
    }
}
