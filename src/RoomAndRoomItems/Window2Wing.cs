/*
 * Draws a two-wing window as a wall item whose depth is half its width, projecting perpendicular
 * from the P1–P2 edge. P3 and P4 are derived from P2 and P1 using width and Angle, and hit
 * testing, boundary lines and precision corners all use that same half-width rectangle. The plan
 * view shows the P1–P2 edge solid and the two sides dashed. The 3D view draws a coloured pane from
 * distanceFromFloor up by height, with white textured fill below it and above it up to the room
 * height.
 */
using System;
using System.Drawing;
using CsGL.OpenGL;

namespace RoomAndRoomItems
{
    public class Window2Wing : Window
    {
        protected override void __Draw2D(Graphics g)
        {
            Pen p = new Pen(Color, 1);
            g.DrawLine(p, P1, P2);
            // The dash style stays on the pen, so every marker outline drawn after this line is
            // dashed too.
            p.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            g.DrawLine(p, P1, P4);
            g.DrawLine(p, P2, P3);
            // When the item is selected, only P1 and P2 get filled markers; P3 and P4 are always
            // outlined.
            if (Selected)
            {
                g.FillRectangle(Brushes.Black, P1.X - 3, P1.Y - 3, 7, 7);
                g.FillRectangle(Brushes.Black, P2.X - 3, P2.Y - 3, 7, 7);
                g.DrawRectangle(p, P3.X - 3, P3.Y - 3, 6, 6);
                g.DrawRectangle(p, P4.X - 3, P4.Y - 3, 6, 6);
            }
            else
            {
                g.DrawRectangle(p, P1.X - 3, P1.Y - 3, 6, 6);
                g.DrawRectangle(p, P2.X - 3, P2.Y - 3, 6, 6);
                g.DrawRectangle(p, P3.X - 3, P3.Y - 3, 6, 6);
                g.DrawRectangle(p, P4.X - 3, P4.Y - 3, 6, 6);
            }
            p.Dispose();
        }
        protected override void __Draw3D()
        {
            double x1 = (P1.X - 222) / 200.0;
            double y1 = (P1.Y - 197) / 200.0;
            double x2 = (P2.X - 222) / 200.0;
            double y2 = (P2.Y - 197) / 200.0;
            // Vertical values use the same divide-by-200 scale. For example, distanceFromFloor 100
            // and height 120 place the pane from 0.5 to 1.1.
            double h = height / 200.0;
            double dist = distanceFromFloor / 200.0;
            OpenGL.glBindTexture(OpenGL.GL_TEXTURE_2D, RoomItem.parent.glc.view.texture[1]);
            OpenGL.glColor3f(Color.R / 255.0f, Color.G / 255.0f, Color.B / 255.0f);
            OpenGL.glBegin(OpenGL.GL_POLYGON);
            OpenGL.glTexCoord2f(0.0f, 0.0f);
            OpenGL.glVertex3f((float)x1, (float)dist, (float)y1);
            OpenGL.glTexCoord2f(1.0f, 0.0f);
            OpenGL.glVertex3f((float)x2, (float)dist, (float)y2);
            OpenGL.glTexCoord2f(1.0f, 1.0f);
            OpenGL.glVertex3f((float)x2, (float)(dist + h), (float)y2);
            OpenGL.glTexCoord2f(0.0f, 1.0f);
            OpenGL.glVertex3f((float)x1, (float)(dist + h), (float)y1);
            OpenGL.glEnd();

            // Texture 0 with white colour fills the wall below the pane, and above it up to the
            // parent's height. The colour must be reset here, or the item colour would tint these
            // quads.
            OpenGL.glBindTexture(OpenGL.GL_TEXTURE_2D, RoomItem.parent.glc.view.texture[0]);
            OpenGL.glColor3f(1.0f, 1.0f, 1.0f);
            OpenGL.glBegin(OpenGL.GL_POLYGON);
            OpenGL.glTexCoord2f(0.0f, 0.0f);
            OpenGL.glVertex3f((float)x1, (float)(0.0), (float)y1);
            OpenGL.glTexCoord2f(1.0f, 0.0f);
            OpenGL.glVertex3f((float)x2, (float)(0.0), (float)y2);
            OpenGL.glTexCoord2f(1.0f, 1.0f);
            OpenGL.glVertex3f((float)x2, (float)dist, (float)y2);
            OpenGL.glTexCoord2f(0.0f, 1.0f);
            OpenGL.glVertex3f((float)x1, (float)dist, (float)y1);
            OpenGL.glEnd();

            OpenGL.glBegin(OpenGL.GL_POLYGON);
            OpenGL.glTexCoord2f(0.0f, 0.0f);
            OpenGL.glVertex3f((float)x1, (float)(dist + h), (float)y1);
            OpenGL.glTexCoord2f(1.0f, 0.0f);
            OpenGL.glVertex3f((float)x2, (float)(dist + h), (float)y2);
            OpenGL.glTexCoord2f(1.0f, 1.0f);
            OpenGL.glVertex3f((float)x2, (float)((RoomItem.parent.Height / 200.0f)), (float)y2);
            OpenGL.glTexCoord2f(0.0f, 1.0f);
            OpenGL.glVertex3f((float)x1, (float)((RoomItem.parent.Height / 200.0f)), (float)y1);
            OpenGL.glEnd();
        }
        /// <summary>
        /// For a point between two opposite sides, the distances to those sides sum to their
        /// spacing; outside them, the sum grows. With width 100 and a point 10 beyond P3–P4, the
        /// sum is 60+10=70 against 50, so it matches only if closeness is at least 10. Math.Abs
        /// keeps a negative width usable.
        /// </summary>
        public override bool Contains(PointF point, double closeness)
        {
            double distance1 = new AnalyticGeo.Line(P1, P2).Distance(point);
            double distance2 = new AnalyticGeo.Line(P3, P4).Distance(point);
            double distance3 = new AnalyticGeo.Line(P1, P4).Distance(point);
            double distance4 = new AnalyticGeo.Line(P2, P3).Distance(point);
            double w = width;
            return ((distance1 + distance2) <= Math.Abs(w / 2) + 2 * closeness && (distance3 + distance4) <= Math.Abs(w) + 2 * closeness);
        }
        /// <summary>
        /// P3 is half the width along Angle+90 from P2. P4 does the same from P1, so the window's
        /// depth is always width/2.
        /// </summary>
        protected override System.Drawing.Point P3
        {
            get
            {
                return new AnalyticGeo.Line(P2, width / 2, Angle + 90).P2;
            }
        }
        protected override System.Drawing.Point P4
        {
            get
            {
                return new AnalyticGeo.Line(P1, width / 2, Angle + 90).P2;
            }
        }
        public override AnalyticGeo.Line[] Boundaries
        {
            get
            {
                // The lines are built from P1, width and Angle with PrecisionP2 ends instead of
                // the integer P2–P4, which keeps fractional corners. They run along the wall,
                // across the far end, back along the far side, then from P1 to that side's start.
                AnalyticGeo.Line l5 = new AnalyticGeo.Line(P1, width, Angle);
                AnalyticGeo.Line l6 = new AnalyticGeo.Line(l5.PrecisionP2, width / 2, Angle + 90);
                AnalyticGeo.Line l7 = new AnalyticGeo.Line(P1, width / 2, Angle + 90);
                return new AnalyticGeo.Line[] 
                {
                    l5, l6, new AnalyticGeo.Line(l6.PrecisionP2, l7.PrecisionP2), l7
                };
            }
        }
        public override PointF[] PrecisionPoints
        {
            get
            {
                // This uses the same construction as Boundaries, returning the corners as
                // fractional points in P1, P2, P3, P4 order.
                AnalyticGeo.Line l5 = new AnalyticGeo.Line(P1, width, Angle);
                AnalyticGeo.Line l6 = new AnalyticGeo.Line(l5.PrecisionP2, width / 2, Angle + 90);
                AnalyticGeo.Line l7 = new AnalyticGeo.Line(P1, width / 2, Angle + 90);
                return new PointF[] 
                {
					P1, l5.PrecisionP2, l6.PrecisionP2, l7.PrecisionP2
				};
            }
        }
    }
}
