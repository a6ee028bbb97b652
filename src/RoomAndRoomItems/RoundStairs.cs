/*
 * Draws a spiral stair inside a round item whose bounding corners are P1–P4. The centre is the
 * midpoint of the P1–P3 diagonal, and the first step edge starts at the midpoint of P1–P2. Each
 * later edge point is the previous one rotated another 30° around the centre, n = height / 15
 * times. The 2D view draws the circle, spokes from those points to the centre and a dotted
 * bounding polygon; the 3D view builds a wedge tread and a riser for each step. Both views repeat
 * the rotation code, so they must be changed together.
 */
using System;
using System.Windows.Forms;

using AnalyticGeo;

namespace RoomAndRoomItems
{
    public class RoundStairs : RoundRoomItem
    {
        public RoundStairs()
        {
            Color = System.Drawing.Color.Thistle;
            height = 200;
        }

        protected override void __Draw2D(System.Drawing.Graphics g)
        {
            System.Drawing.SolidBrush stairsBrush = new System.Drawing.SolidBrush
                                                    (this.Color);
            System.Drawing.Pen stairsPen = new System.Drawing.Pen
                                                    (System.Drawing.Brushes.Black, 1.0f);

            System.Drawing.Point c
                          = new System.Drawing.Point((P1.X + P3.X) / 2, (P1.Y + P3.Y) / 2);
            // The radius comes from width alone, so the circle's diameter is width rounded down to
            // an even number, whatever the depth.
            int ray2 = width / 2;
            g.FillEllipse(stairsBrush, c.X - ray2, c.Y - ray2, 2 * ray2, 2 * ray2);
            g.DrawEllipse(stairsPen, c.X - ray2, c.Y - ray2, 2 * ray2, 2 * ray2);
             
            System.Drawing.Point[] pp
                                = { P1, P2, P3, P4 };

            if (height > 0)
            {
                int t;

                int step = 15;
                int n = height / step;

                System.Drawing.Point[] p2mm = new System.Drawing.Point[n + 1];

                p2mm[0] = new System.Drawing.Point((P1.X + P2.X) / 2, (P1.Y + P2.Y) / 2);

                double rad = 30 * Math.PI / 180;
                double sa = Math.Sin(rad);
                double ca = Math.Cos(rad);

                // Each pass shifts point t-1 to centre-relative coordinates, rotates it 30° into
                // point t, then shifts both back. The (int) casts truncate, and because each point
                // is rotated from the previous truncated one, the error builds up along the
                // spiral: with c=(0,0), start (100,0) gives (86,50), then (49,86). The default n =
                // 13 sweeps 390°, more than one full turn.
                for (t = 1; t <= n; t++)
                {
                    p2mm[t - 1].X -= c.X;
                    p2mm[t - 1].Y -= c.Y;

                    p2mm[t].X = (int)(p2mm[t - 1].X * ca - p2mm[t - 1].Y * sa);
                    p2mm[t].Y = (int)(p2mm[t - 1].X * sa + p2mm[t - 1].Y * ca);

                    p2mm[t].X += c.X;
                    p2mm[t].Y += c.Y;

                    p2mm[t - 1].X += c.X;
                    p2mm[t - 1].Y += c.Y;
                }

                // Spokes to the centre are drawn for indices 0..n-2 only.
                for (t = 0; t < n - 1; t++)
                {
                    g.DrawLine(stairsPen, p2mm[t], c);
                }

                // Switching this pen to dots also affects the unselected corner handles drawn
                // below with the same pen, but only when height > 0.
                stairsPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                g.DrawPolygon(stairsPen, pp);
            }

            // The handles sit on P1–P4, the corners of the dotted bounding polygon, rather than on
            // the circle.
            if (Selected)
            {
                g.FillRectangle(System.Drawing.Brushes.Black,
                                P1.X - 3, P1.Y - 3, 7, 7);
                g.FillRectangle(System.Drawing.Brushes.Black,
                                P2.X - 3, P2.Y - 3, 7, 7);
                g.FillRectangle(System.Drawing.Brushes.Black,
                                P3.X - 3, P3.Y - 3, 7, 7);
                g.FillRectangle(System.Drawing.Brushes.Black,
                                P4.X - 3, P4.Y - 3, 7, 7);
            }
            else
            {
                g.DrawRectangle(stairsPen, P1.X - 3, P1.Y - 3, 6, 6);
                g.DrawRectangle(stairsPen, P2.X - 3, P2.Y - 3, 6, 6);
                g.DrawRectangle(stairsPen, P3.X - 3, P3.Y - 3, 6, 6);
                g.DrawRectangle(stairsPen, P4.X - 3, P4.Y - 3, 6, 6);
            }
            stairsBrush.Dispose();
            stairsPen.Dispose();
        }

        protected override void __Draw3D()
        {
            if (height > 0)
            {
                int t;

                int step = 15;
                int n = height / step;

                System.Drawing.Point[] p2mm = new System.Drawing.Point[n + 1];
                System.Drawing.Point c      = new System.Drawing.Point((P1.X + P3.X) / 2, (P1.Y + P3.Y) / 2);

                double[] x2mm = new double[n + 1];
                double[] y2mm = new double[n + 1];
                double[] z    = new double[n + 1];

                // The centre and every rotated point use the same offsets and 1/200 scale as the
                // rest of the 3D code.
                double cx = (double)(c.X - 222) / 200;
                double cy = (double)(c.Y - 197) / 200;
                
                p2mm[0] = new System.Drawing.Point((P1.X + P2.X) / 2, (P1.Y + P2.Y) / 2);

                x2mm[0] = (double)(p2mm[0].X - 222) / 200;
                y2mm[0] = (double)(p2mm[0].Y - 197) / 200;
                z[0]    = 0;

                double rad = 30 * Math.PI / 180;
                double sa = Math.Sin(rad);
                double ca = Math.Cos(rad);

                for (t = 1; t <= n; t++)
                {
                    p2mm[t - 1].X -= c.X;
                    p2mm[t - 1].Y -= c.Y;

                    p2mm[t].X = (int)(p2mm[t - 1].X * ca - p2mm[t - 1].Y * sa);
                    p2mm[t].Y = (int)(p2mm[t - 1].X * sa + p2mm[t - 1].Y * ca);

                    p2mm[t].X += c.X;
                    p2mm[t].Y += c.Y;

                    p2mm[t - 1].X += c.X;
                    p2mm[t - 1].Y += c.Y;

                    x2mm[t] = (double)(p2mm[t].X - 222) / 200;
                    y2mm[t] = (double)(p2mm[t].Y - 197) / 200;

                    // Each step rises 15/200 = 0.075.
                    z[t] = z[t - 1] + (double)step / 200;
                }

                // Overrides the accumulated value with height/200; for the default height this
                // replaces 13 × 0.075 = 0.975 with 1.0.
                z[n] = (double)height / 200;

                CsGL.OpenGL.OpenGL.glBindTexture
                                (CsGL.OpenGL.OpenGL.GL_TEXTURE_2D,
                                 RoomItem.parent.glc.view.texture[8]);
                CsGL.OpenGL.OpenGL.glColor3f
                                ((float)Color.R / 255, (float)Color.G / 255,
                                (float)Color.B / 255);

                for (t = 0; t < n; t++)
                {
                    // Tread t is a flat polygon at z[t] through the centre, point t and point t+1;
                    // its fourth vertex repeats the centre, so it renders as a triangular wedge.
                    CsGL.OpenGL.OpenGL.glBegin(CsGL.OpenGL.OpenGL.GL_POLYGON); 
                    CsGL.OpenGL.OpenGL.glTexCoord2f(0.0f, 0.0f);

                    CsGL.OpenGL.OpenGL.glVertex3f((float)cx,      (float)z[t],     (float)cy);
                    CsGL.OpenGL.OpenGL.glTexCoord2f(1.0f, 0.0f);
                    CsGL.OpenGL.OpenGL.glVertex3f((float)x2mm[t], (float)z[t],     (float)y2mm[t]);
                    CsGL.OpenGL.OpenGL.glTexCoord2f(1.0f, 1.0f);
                    CsGL.OpenGL.OpenGL.glVertex3f((float)x2mm[t+1], (float)z[t],     (float)y2mm[t+1]);
                    CsGL.OpenGL.OpenGL.glTexCoord2f(0.0f, 1.0f);
                    CsGL.OpenGL.OpenGL.glVertex3f((float)cx,      (float)z[t],     (float)cy);
                    CsGL.OpenGL.OpenGL.glEnd();

                    // Side
                    CsGL.OpenGL.OpenGL.glBegin(CsGL.OpenGL.OpenGL.GL_POLYGON); 
                    // The riser is a vertical panel along the radius from the centre to point t+1,
                    // rising from z[t] to z[t+1].
                    CsGL.OpenGL.OpenGL.glTexCoord2f(0.0f, 0.0f);

                    CsGL.OpenGL.OpenGL.glVertex3f((float)cx,      (float)z[t],     (float)cy);
                    CsGL.OpenGL.OpenGL.glTexCoord2f(1.0f, 0.0f);
                    CsGL.OpenGL.OpenGL.glVertex3f((float)x2mm[t+1], (float)z[t],     (float)y2mm[t+1]);
                    CsGL.OpenGL.OpenGL.glTexCoord2f(1.0f, 1.0f);
                    CsGL.OpenGL.OpenGL.glVertex3f((float)x2mm[t+1], (float)z[t+1],   (float)y2mm[t+1]);
                    CsGL.OpenGL.OpenGL.glTexCoord2f(0.0f, 1.0f);
                    CsGL.OpenGL.OpenGL.glVertex3f((float)cx,      (float)z[t+1],   (float)cy);
                    CsGL.OpenGL.OpenGL.glEnd();
                }
            }
        }
    }
}
