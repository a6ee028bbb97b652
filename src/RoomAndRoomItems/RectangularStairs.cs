/*
 * Draws a straight flight of stairs over the quadrilateral P1–P4 by splitting the P1→P4 and P2→P3
 * edges into n = height / 15 equal parts. The 2D view fills the outline and draws a tread line at
 * each interior split. The 3D view climbs from the P1–P2 edge towards the P4–P3 edge, emitting a
 * horizontal tread and a vertical riser for each part. Both views repeat the same interpolation,
 * so a change to the step size or the split formula must be made in both to keep plan and model
 * aligned.
 */
using System.Windows.Forms;

using AnalyticGeo;

namespace RoomAndRoomItems
{
    public class RectangularStairs : RectangularRoomItem
    {
        public RectangularStairs()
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

            System.Drawing.Point[] pp
                        = { P1, P2, P3, P4 };

            g.FillPolygon(stairsBrush, pp);
            g.DrawPolygon(stairsPen, pp);

            // The guard keeps n from going negative, which would make the array allocations throw;
            // a height from 1 to 14 gives n = 0 and draws no tread lines.
            if (height > 0)
            {
                int t;

                int step = 15;
                // The default height of 200 gives n = 200 / 15 = 13 parts.
                int n = height / step;

                System.Drawing.Point[] p1m = new System.Drawing.Point[n];
                System.Drawing.Point[] p2m = new System.Drawing.Point[n];

                // Computes split t of n along each side edge and stores it at index t-1; with
                // P1=(0,0), P4=(0,130) and n=13, t=1 gives (0,10). Only indices 0..n-2 are filled,
                // which is exactly the range the next loop reads.
                for (t = 1; t < n; t++)
                {
                    p1m[t - 1].X = ((n - t) * P1.X + t * P4.X) / n;
                    p1m[t - 1].Y = ((n - t) * P1.Y + t * P4.Y) / n;
                    p2m[t - 1].X = ((n - t) * P2.X + t * P3.X) / n;
                    p2m[t - 1].Y = ((n - t) * P2.Y + t * P3.Y) / n;
                }

                for (t = 0; t < n - 1; t++)
                {
                    g.DrawLine(stairsPen, p1m[t], p2m[t]);
                }
            }

            if (Selected)
            {
                g.FillRectangle(System.Drawing.Brushes.Black,
                                pp[0].X - 3, pp[0].Y - 3, 7, 7);
                g.FillRectangle(System.Drawing.Brushes.Black,
                                pp[1].X - 3, pp[1].Y - 3, 7, 7);
                g.FillRectangle(System.Drawing.Brushes.Black,
                                pp[2].X - 3, pp[2].Y - 3, 7, 7);
                g.FillRectangle(System.Drawing.Brushes.Black,
                                pp[3].X - 3, pp[3].Y - 3, 7, 7);
            }
            else
            {
                g.DrawRectangle(stairsPen, pp[0].X - 3, pp[0].Y - 3, 6, 6);
                g.DrawRectangle(stairsPen, pp[1].X - 3, pp[1].Y - 3, 6, 6);
                g.DrawRectangle(stairsPen, pp[2].X - 3, pp[2].Y - 3, 6, 6);
                g.DrawRectangle(stairsPen, pp[3].X - 3, pp[3].Y - 3, 6, 6);
            }
            stairsBrush.Dispose();
            stairsPen.Dispose();
        }

        protected override void __Draw3D()
        {
            if (height > 0)
            {
                int t;

                int step   = 15;
                int n      = height / step;

                System.Drawing.Point[] p1m = new System.Drawing.Point[n];
                System.Drawing.Point[] p2m = new System.Drawing.Point[n];

                // Index 0 holds the P1–P2 edge, index n holds the P4–P3 edge, and 1..n-1 hold the
                // interpolated splits, all in GL units; z[t] is the height of tread t.
                double[] x1 = new double[n + 1];
                double[] y1 = new double[n + 1];
                double[] x2 = new double[n + 1];
                double[] y2 = new double[n + 1];
                double[] z  = new double[n + 1];

                x1[0] = (double)(P1.X - 222) / 200;
                y1[0] = (double)(P1.Y - 197) / 200;
                x2[0] = (double)(P2.X - 222) / 200;
                y2[0] = (double)(P2.Y - 197) / 200;
                z[0]  = 0;

                // Interior points use the same integer interpolation as __Draw2D before
                // conversion, so the 3D treads line up with the plan lines.
                for (t = 1; t < n; t++)
                {
                    p1m[t - 1].X = ((n - t) * P1.X + t * P4.X) / n;
                    p1m[t - 1].Y = ((n - t) * P1.Y + t * P4.Y) / n;

                    x1[t] = (double)(p1m[t - 1].X - 222) / 200;
                    y1[t] = (double)(p1m[t - 1].Y - 197) / 200;

                    p2m[t - 1].X = ((n - t) * P2.X + t * P3.X) / n;
                    p2m[t - 1].Y = ((n - t) * P2.Y + t * P3.Y) / n;

                    x2[t] = (double)(p2m[t - 1].X - 222) / 200;
                    y2[t] = (double)(p2m[t - 1].Y - 197) / 200;

                    // Each step rises 15/200 = 0.075.
                    z[t] = z[t - 1] + (double)step / 200;
                }

                x1[n] = (double)(P4.X - 222) / 200;
                y1[n] = (double)(P4.Y - 197) / 200;
                x2[n] = (double)(P3.X - 222) / 200;
                y2[n] = (double)(P3.Y - 197) / 200;
                // The top height comes from height rather than from the running sum, so the last
                // riser takes the remainder: for height 200, z[12] = 0.9 and z[13] = 1.0, giving a
                // riser of 0.1.
                z[n]  = (double)height / 200;

                // Texture and colour are set once for all steps, because neither is changed inside
                // the loop.
                CsGL.OpenGL.OpenGL.glBindTexture
                                (CsGL.OpenGL.OpenGL.GL_TEXTURE_2D,
                                 RoomItem.parent.glc.view.texture[8]);
                CsGL.OpenGL.OpenGL.glColor3f
                                ((float)Color.R / 255, (float)Color.G / 255,
                                 (float)Color.B / 255);

                for (t = 0; t < n; t++)
                {
                    // Front
                    CsGL.OpenGL.OpenGL.glBegin(CsGL.OpenGL.OpenGL.GL_POLYGON); 
                    // Tread t is horizontal at z[t] and spans from split row t to row t+1; for t =
                    // 0 it lies at floor level.
                    CsGL.OpenGL.OpenGL.glTexCoord2f(0.0f, 0.0f);

                    CsGL.OpenGL.OpenGL.glVertex3f ((float)x1[t],     (float)z[t],     (float)y1[t]);
                    CsGL.OpenGL.OpenGL.glTexCoord2f(1.0f, 0.0f);
                    CsGL.OpenGL.OpenGL.glVertex3f ((float)x2[t],     (float)z[t],     (float)y2[t]);
                    CsGL.OpenGL.OpenGL.glTexCoord2f(1.0f, 1.0f);
                    CsGL.OpenGL.OpenGL.glVertex3f ((float)x2[t + 1], (float)z[t],     (float)y2[t + 1]);
                    CsGL.OpenGL.OpenGL.glTexCoord2f(0.0f, 1.0f);
                    CsGL.OpenGL.OpenGL.glVertex3f ((float)x1[t + 1], (float)z[t],     (float)y1[t + 1]);
                    CsGL.OpenGL.OpenGL.glEnd();

                    // Side
                    CsGL.OpenGL.OpenGL.glBegin(CsGL.OpenGL.OpenGL.GL_POLYGON); 
                    // The riser stands on row t+1 and rises from z[t] to z[t+1], meeting the front
                    // edge of the next tread.
                    CsGL.OpenGL.OpenGL.glTexCoord2f(0.0f, 0.0f);
                    CsGL.OpenGL.OpenGL.glVertex3f ((float)x1[t + 1], (float)z[t],     (float)y1[t + 1]);
                    CsGL.OpenGL.OpenGL.glTexCoord2f(1.0f, 0.0f);
                    CsGL.OpenGL.OpenGL.glVertex3f ((float)x2[t + 1], (float)z[t],     (float)y2[t + 1]);
                    CsGL.OpenGL.OpenGL.glTexCoord2f(1.0f, 1.0f);
                    CsGL.OpenGL.OpenGL.glVertex3f ((float)x2[t + 1], (float)z[t + 1], (float)y2[t + 1]);
                    CsGL.OpenGL.OpenGL.glTexCoord2f(0.0f, 1.0f);
                    CsGL.OpenGL.OpenGL.glVertex3f ((float)x1[t + 1], (float)z[t + 1], (float)y1[t + 1]);
                    CsGL.OpenGL.OpenGL.glEnd();
                }
            }
        }
    }
}
