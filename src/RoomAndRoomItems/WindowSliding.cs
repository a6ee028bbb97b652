/*
 * Draws a sliding window as a flat wall item defined only by P1 and P2. The plan view is a single
 * line with end markers. The 3D view is a coloured pane starting at distanceFromFloor, with white
 * filler below it and above it up to the room height. Points and Corners expose just the two end
 * points.
 */
using System.Drawing;
using CsGL.OpenGL;

namespace RoomAndRoomItems
{
    public class WindowSliding : Window
    {

        protected override void __Draw2D(Graphics g)
        {
            Pen p = new Pen(Color, 1);
            // The window's plan footprint is this single segment; no depth lines are drawn.
            g.DrawLine(p, P1, P2);
            if (Selected)
            {
                g.FillRectangle(Brushes.Black, P1.X - 3, P1.Y - 3, 7, 7);
                g.FillRectangle(Brushes.Black, P2.X - 3, P2.Y - 3, 7, 7);
            }
            else
            {
                g.DrawRectangle(p, P1.X - 3, P1.Y - 3, 6, 6);
                g.DrawRectangle(p, P2.X - 3, P2.Y - 3, 6, 6);
            }
            p.Dispose();
        }

        protected override void __Draw3D()
        {
            // This uses the same divide-by-200 mapping as the other items. For example,
            // P1=(322,297) gives x1=0.5, y1=0.5.
            double x1 = (P1.X - 222) / 200.0;
            double y1 = (P1.Y - 197) / 200.0;
            double x2 = (P2.X - 222) / 200.0;
            double y2 = (P2.Y - 197) / 200.0;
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

            // The colour is reset to white so the filler quads below and above the pane show
            // texture 0 untinted.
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
            OpenGL.glVertex3f((float)x2, (float)(RoomItem.parent.Height / 200.0f), (float)y2);
            OpenGL.glTexCoord2f(0.0f, 1.0f);
            OpenGL.glVertex3f((float)x1, (float)(RoomItem.parent.Height / 200.0f), (float)y1);
            OpenGL.glEnd();
        }

        /// <summary>
        /// There are only two points, unlike the four-cornered items, so code iterating Points or
        /// Corners sees this window as a segment.
        /// </summary>
        public override Point[] Points
        {
            get { return new Point[] { P1, P2 }; }
        }
        
        public override Point[] Corners
        {
            get { return new Point[] { P1, P2 }; }
        }

    }
}
