/*
 * Draws a fixed-size rectangular appliance in two ways: as a filled plan-view quadrilateral with
 * corner handles on a GDI+ Graphics, and as a textured OpenGL box. Both renderers read the four
 * corner points P1–P4 and the inherited height and Color, so the corners must already be placed
 * before either draw method runs. The 3D pass reads texture handles through the shared
 * RoomItem.parent, so that parent and its GL view must exist by then.
 */
using System.Windows.Forms;

using AnalyticGeo;

namespace RoomAndRoomItems
{
    public class Dishwasher : RectangularRoomItem
    {
        /// <summary>
        /// Default size 60 x 70 x 85 with a light grey fill; height is read directly by __Draw3D,
        /// while width and depth reach the drawing only through the corner points.
        /// </summary>
        public Dishwasher()
        {
            width  = 60;
            depth  = 70;
            height = 85;
            Color  = System.Drawing.Color.LightGray;
        }

        protected override void __Draw2D(System.Drawing.Graphics g)
        {
            // Brush and pen are created on each call and disposed at the end of the method, as
            // GDI+ objects hold unmanaged handles.
            System.Drawing.SolidBrush dishwasherBrush = new System.Drawing.SolidBrush
                                                    (this.Color);
            System.Drawing.Pen dishwasherPen = new System.Drawing.Pen
                                                    (System.Drawing.Brushes.Black, 1.0f);

            System.Drawing.Point[] pp
                                = { P1, P2, P3, P4 };

            // Points one fifth of the way along P2→P3 and P1→P4, joined below into a line parallel
            // to the P1–P2 edge; e.g. P2=(100,0), P3=(100,50) gives ((400+100)/5, (0+50)/5) =
            // (100,10). Integer division truncates.
            System.Drawing.Point p1mm = new System.Drawing.Point((4 * P2.X + P3.X) / 5, (4 * P2.Y + P3.Y) / 5);
            System.Drawing.Point p2mm = new System.Drawing.Point((4 * P1.X + P4.X) / 5, (4 * P1.Y + P4.Y) / 5);

            g.FillPolygon(dishwasherBrush, pp);
            g.DrawPolygon(dishwasherPen, pp);
            g.DrawLine(dishwasherPen, p1mm, p2mm);

            // Handles are centred on each corner by the -3 offset: selected items get solid 7x7
            // squares, unselected ones outlined 6x6 squares drawn with the black pen.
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
                g.DrawRectangle(dishwasherPen, pp[0].X - 3, pp[0].Y - 3, 6, 6);
                g.DrawRectangle(dishwasherPen, pp[1].X - 3, pp[1].Y - 3, 6, 6);
                g.DrawRectangle(dishwasherPen, pp[2].X - 3, pp[2].Y - 3, 6, 6);
                g.DrawRectangle(dishwasherPen, pp[3].X - 3, pp[3].Y - 3, 6, 6);
            }
            dishwasherBrush.Dispose();
            dishwasherPen.Dispose();
        }

        /// <summary>
        /// Maps plan coordinates to GL space by subtracting fixed offsets and dividing by 200. Plan
        /// X becomes GL x, plan Y becomes GL z, and GL y is height; e.g. P1=(422,397) gives x1=1.0,
        /// y1=1.0.
        /// </summary>
        protected override void __Draw3D()
        {
            double x1 = (double)(P1.X - 222) / 200;
            double y1 = (double)(P1.Y - 197) / 200;
            double x2 = (double)(P2.X - 222) / 200;
            double y2 = (double)(P2.Y - 197) / 200;
            double x3 = (double)(P3.X - 222) / 200;
            double y3 = (double)(P3.Y - 197) / 200;
            double x4 = (double)(P4.X - 222) / 200;
            double y4 = (double)(P4.Y - 197) / 200;

            // The default height of 85 gives h = 0.425, so the box spans GL y from 0 to 0.425.
            double h = (double)height / 200;

            // Front
            CsGL.OpenGL.OpenGL.glBindTexture
                                (CsGL.OpenGL.OpenGL.GL_TEXTURE_2D,
                                 RoomItem.parent.glc.view.texture[14]);
            // glColor3f takes floats from 0 to 1, so each byte channel is divided by 255. The
            // colour is set once and stays in effect for every later face.
            CsGL.OpenGL.OpenGL.glColor3f
                            ((float)Color.R / 255, (float)Color.G / 255,
                             (float)Color.B / 255);
            CsGL.OpenGL.OpenGL.glBegin(CsGL.OpenGL.OpenGL.GL_POLYGON);

            // Texture coordinates run 0→1 along the edge and bottom→top, so the whole texture is
            // stretched over each face whatever its size.
            CsGL.OpenGL.OpenGL.glTexCoord2f(0.0f, 0.0f);
            CsGL.OpenGL.OpenGL.glVertex3f((float)x1, 0, (float)y1);
            CsGL.OpenGL.OpenGL.glTexCoord2f(1.0f, 0.0f);
            CsGL.OpenGL.OpenGL.glVertex3f((float)x2, 0, (float)y2);
            CsGL.OpenGL.OpenGL.glTexCoord2f(1.0f, 1.0f);
            CsGL.OpenGL.OpenGL.glVertex3f((float)x2, (float)h, (float)y2);
            CsGL.OpenGL.OpenGL.glTexCoord2f(0.0f, 1.0f);
            CsGL.OpenGL.OpenGL.glVertex3f((float)x1, (float)h, (float)y1);
            CsGL.OpenGL.OpenGL.glEnd();

            // Right
            CsGL.OpenGL.OpenGL.glBindTexture
                                (CsGL.OpenGL.OpenGL.GL_TEXTURE_2D,
                                 RoomItem.parent.glc.view.texture[8]);
            // Texture slot 8 replaces slot 14 here and stays bound for the left, back and top
            // faces, which do not rebind.
            CsGL.OpenGL.OpenGL.glBegin(CsGL.OpenGL.OpenGL.GL_POLYGON);

            CsGL.OpenGL.OpenGL.glTexCoord2f(0.0f, 0.0f);
            CsGL.OpenGL.OpenGL.glVertex3f((float)x1, 0, (float)y1);
            CsGL.OpenGL.OpenGL.glTexCoord2f(1.0f, 0.0f);
            CsGL.OpenGL.OpenGL.glVertex3f((float)x4, 0, (float)y4);
            CsGL.OpenGL.OpenGL.glTexCoord2f(1.0f, 1.0f);
            CsGL.OpenGL.OpenGL.glVertex3f((float)x4, (float)h, (float)y4);
            CsGL.OpenGL.OpenGL.glTexCoord2f(0.0f, 1.0f);
            CsGL.OpenGL.OpenGL.glVertex3f((float)x1, (float)h, (float)y1);
            CsGL.OpenGL.OpenGL.glEnd();

            // Left
            CsGL.OpenGL.OpenGL.glBegin(CsGL.OpenGL.OpenGL.GL_POLYGON);

            CsGL.OpenGL.OpenGL.glTexCoord2f(0.0f, 0.0f);
            CsGL.OpenGL.OpenGL.glVertex3f((float)x3, 0, (float)y3);
            CsGL.OpenGL.OpenGL.glTexCoord2f(1.0f, 0.0f);
            CsGL.OpenGL.OpenGL.glVertex3f((float)x2, 0, (float)y2);
            CsGL.OpenGL.OpenGL.glTexCoord2f(1.0f, 1.0f);
            CsGL.OpenGL.OpenGL.glVertex3f((float)x2, (float)h, (float)y2);
            CsGL.OpenGL.OpenGL.glTexCoord2f(0.0f, 1.0f);
            CsGL.OpenGL.OpenGL.glVertex3f((float)x3, (float)h, (float)y3);
            CsGL.OpenGL.OpenGL.glEnd();

            // Back
            CsGL.OpenGL.OpenGL.glBegin(CsGL.OpenGL.OpenGL.GL_POLYGON);

            CsGL.OpenGL.OpenGL.glTexCoord2f(0.0f, 0.0f);
            CsGL.OpenGL.OpenGL.glVertex3f((float)x4, 0, (float)y4);
            CsGL.OpenGL.OpenGL.glTexCoord2f(1.0f, 0.0f);
            CsGL.OpenGL.OpenGL.glVertex3f((float)x3, 0, (float)y3);
            CsGL.OpenGL.OpenGL.glTexCoord2f(1.0f, 1.0f);
            CsGL.OpenGL.OpenGL.glVertex3f((float)x3, (float)h, (float)y3);
            CsGL.OpenGL.OpenGL.glTexCoord2f(0.0f, 1.0f);
            CsGL.OpenGL.OpenGL.glVertex3f((float)x4, (float)h, (float)y4);
            CsGL.OpenGL.OpenGL.glEnd();

            // Top
            CsGL.OpenGL.OpenGL.glBegin(CsGL.OpenGL.OpenGL.GL_POLYGON);

            // The top is one quad at height h through all four corners; only the four sides and
            // this top are emitted.
            CsGL.OpenGL.OpenGL.glTexCoord2f(0.0f, 0.0f);
            CsGL.OpenGL.OpenGL.glVertex3f((float)x4, (float)h, (float)y4);
            CsGL.OpenGL.OpenGL.glTexCoord2f(1.0f, 0.0f);
            CsGL.OpenGL.OpenGL.glVertex3f((float)x3, (float)h, (float)y3);
            CsGL.OpenGL.OpenGL.glTexCoord2f(1.0f, 1.0f);
            CsGL.OpenGL.OpenGL.glVertex3f((float)x2, (float)h, (float)y2);
            CsGL.OpenGL.OpenGL.glTexCoord2f(0.0f, 1.0f);
            CsGL.OpenGL.OpenGL.glVertex3f((float)x1, (float)h, (float)y1);
            CsGL.OpenGL.OpenGL.glEnd();
        }
    }
}
