/*
 * Draws a fireplace as a four-cornered room item, both as a hatched plan outline on a GDI+ surface
 * and as a textured OpenGL box. The corner points P1 to P4 and the height come from the base item.
 * The constructor only sets a default colour and height, and both draw methods read those values
 * fresh on each call. The 2D method paints a brick hatch with a cross line near one edge. The 3D
 * method emits separate quads, and its P1–P2 side has only its bottom and top fifths filled,
 * leaving an opening between them.
 */
using System.Drawing;
using CsGL.OpenGL;

namespace RoomAndRoomItems
{
    public class Fireplace : RectangularRoomItem
    {
        /// <summary>
        /// Defaults are a Firebrick colour and a height of 50, which __Draw3D scales to 0.25 scene
        /// units.
        /// </summary>
        public Fireplace()
            : base()
        {
            Color = Color.Firebrick;
            height = 50;
        }

        protected override void __Draw2D(Graphics g)
        {
            // The hatch draws bricks in the item colour over a chocolate background. It is
            // disposed at the end because GDI+ brushes hold native handles.
            System.Drawing.Drawing2D.HatchBrush bHatch = new System.Drawing.Drawing2D.HatchBrush(System.Drawing.Drawing2D.HatchStyle.HorizontalBrick, Color, Color.Chocolate);
            Pen p = new Pen(Brushes.Black, 1);
            Point[] points = new Point[] { P1, P2, P3, P4 };
            // b1 lies one fifth of the way from P2 toward P3, and b2 one fifth of the way from P1
            // toward P4, using integer division. With P2=(0,0) and P3=(0,50), b1 is (0,10). The
            // line between them marks off a strip along the P1–P2 edge.
            Point b1 = new Point((4 * P2.X + P3.X) / 5, (4 * P2.Y + P3.Y) / 5);
            Point b2 = new Point((4 * P1.X + P4.X) / 5, (4 * P1.Y + P4.Y) / 5);
            g.FillPolygon(bHatch, points);
            g.DrawPolygon(p, points);
            g.DrawLine(p,b1, b2);
            // Corner markers are 7x7 squares centred on each corner. They are filled when the item
            // is selected and outlined otherwise; a 6x6 DrawRectangle covers the same 7 pixels.
            if (Selected)
            {
                g.FillRectangle(Brushes.Black, points[0].X - 3, points[0].Y - 3, 7, 7);
                g.FillRectangle(Brushes.Black, points[1].X - 3, points[1].Y - 3, 7, 7);
                g.FillRectangle(Brushes.Black, points[2].X - 3, points[2].Y - 3, 7, 7);
                g.FillRectangle(Brushes.Black, points[3].X - 3, points[3].Y - 3, 7, 7);
            }
            else
            {
                g.DrawRectangle(p, points[0].X - 3, points[0].Y - 3, 6, 6);
                g.DrawRectangle(p, points[1].X - 3, points[1].Y - 3, 6, 6);
                g.DrawRectangle(p, points[2].X - 3, points[2].Y - 3, 6, 6);
                g.DrawRectangle(p, points[3].X - 3, points[3].Y - 3, 6, 6);
            }
            bHatch.Dispose();
            p.Dispose();
        }
        protected override void __Draw3D()
        {
            // Plan coordinates map to scene coordinates by subtracting a fixed offset and dividing
            // by 200, and plan Y becomes scene Z. For example, P1=(422,397) becomes x1=1.0,
            // y1=1.0. Height uses the same scale, so 50 gives 0.25.
            double x1 = (P1.X - 222) / 200.0;
            double y1 = (P1.Y - 197) / 200.0;
            double x2 = (P2.X - 222) / 200.0;
            double y2 = (P2.Y - 197) / 200.0;
            double x3 = (P3.X - 222) / 200.0;
            double y3 = (P3.Y - 197) / 200.0;
            double x4 = (P4.X - 222) / 200.0;
            double y4 = (P4.Y - 197) / 200.0;
            double h = height / 200.0;
            // The texture is bound before glBegin because binding is not allowed between glBegin
            // and glEnd. The colour set next tints every following vertex.
            OpenGL.glBindTexture(OpenGL.GL_TEXTURE_2D, RoomItem.parent.glc.view.texture[4]);
            OpenGL.glColor3f(Color.R / 255.0f, Color.G / 255.0f, Color.B / 255.0f);
            // Three full-height sides come first: P1–P4, P3–P2 and P4–P3, each from 0 up to h.
            OpenGL.glBegin(OpenGL.GL_POLYGON);
            OpenGL.glTexCoord2f(0.0f, 0.0f);
            OpenGL.glVertex3f((float)x1, (float)(0.0), (float)y1);
            OpenGL.glTexCoord2f(1.0f, 0.0f);
            OpenGL.glVertex3f((float)x4, (float)(0.0), (float)y4);
            OpenGL.glTexCoord2f(1.0f, 1.0f);
            OpenGL.glVertex3f((float)x4, (float)(h), (float)y4);
            OpenGL.glTexCoord2f(0.0f, 1.0f);
            OpenGL.glVertex3f((float)x1, (float)(h), (float)y1);
            OpenGL.glEnd();

            OpenGL.glBegin(OpenGL.GL_POLYGON);
            OpenGL.glTexCoord2f(0.0f, 0.0f);
            OpenGL.glVertex3f((float)x3, (float)(0.0), (float)y3);
            OpenGL.glTexCoord2f(1.0f, 0.0f);
            OpenGL.glVertex3f((float)x2, (float)(0.0), (float)y2);
            OpenGL.glTexCoord2f(1.0f, 1.0f);
            OpenGL.glVertex3f((float)x2, (float)(h), (float)y2);
            OpenGL.glTexCoord2f(0.0f, 1.0f);
            OpenGL.glVertex3f((float)x3, (float)(h), (float)y3);
            OpenGL.glEnd();

            OpenGL.glBegin(OpenGL.GL_POLYGON);
            OpenGL.glTexCoord2f(0.0f, 0.0f);
            OpenGL.glVertex3f((float)x4, (float)(0.0), (float)y4);
            OpenGL.glTexCoord2f(1.0f, 0.0f);
            OpenGL.glVertex3f((float)x3, (float)(0.0), (float)y3);
            OpenGL.glTexCoord2f(1.0f, 1.0f);
            OpenGL.glVertex3f((float)x3, (float)(h), (float)y3);
            OpenGL.glTexCoord2f(0.0f, 1.0f);
            OpenGL.glVertex3f((float)x4, (float)(h), (float)y4);
            OpenGL.glEnd();

            OpenGL.glBegin(OpenGL.GL_POLYGON);
            OpenGL.glTexCoord2f(0.0f, 0.0f);
            OpenGL.glVertex3f((float)x4, (float)(h), (float)y4);
            OpenGL.glTexCoord2f(1.0f, 0.0f);
            OpenGL.glVertex3f((float)x3, (float)(h), (float)y3);
            OpenGL.glTexCoord2f(1.0f, 1.0f);
            OpenGL.glVertex3f((float)x2, (float)(h), (float)y2);
            OpenGL.glTexCoord2f(0.0f, 1.0f);
            OpenGL.glVertex3f((float)x1, (float)(h), (float)y1);
            OpenGL.glEnd();

            // The bottom face sits at 0.001 rather than 0, just above the lower edges of the
            // sides.
            OpenGL.glBegin(OpenGL.GL_POLYGON);
            OpenGL.glTexCoord2f(0.0f, 0.0f);
            OpenGL.glVertex3f((float)x4, (float)(0.001), (float)y4);
            OpenGL.glTexCoord2f(1.0f, 0.0f);
            OpenGL.glVertex3f((float)x3, (float)(0.001), (float)y3);
            OpenGL.glTexCoord2f(1.0f, 1.0f);
            OpenGL.glVertex3f((float)x2, (float)(0.001), (float)y2);
            OpenGL.glTexCoord2f(0.0f, 1.0f);
            OpenGL.glVertex3f((float)x1, (float)(0.001), (float)y1);
            OpenGL.glEnd();

            // The P1–P2 side is drawn as two strips, from 0 to h/5 and from 4h/5 to h, so the
            // middle of that side stays open. Each strip maps texture v only from 0 to 0.2. This
            // matches the scale of the full sides, which map v from 0 to 1 over h.
            OpenGL.glBegin(OpenGL.GL_POLYGON);
            OpenGL.glTexCoord2f(0.0f, 0.0f);
            OpenGL.glVertex3f((float)x1, 0f, (float)y1);
            OpenGL.glTexCoord2f(1.0f, 0.0f);
            OpenGL.glVertex3f((float)x2, 0f, (float)y2);
            OpenGL.glTexCoord2f(1.0f, 0.2f);
            OpenGL.glVertex3f((float)x2, (float)h / 5.0f, (float)y2);
            OpenGL.glTexCoord2f(0.0f, 0.2f);
            OpenGL.glVertex3f((float)x1, (float)h / 5.0f, (float)y1);
            OpenGL.glEnd();

            OpenGL.glBegin(OpenGL.GL_POLYGON);
            OpenGL.glTexCoord2f(0.0f, 0.0f);
            OpenGL.glVertex3f((float)x1, 4.0f * (float)h / 5.0f, (float)y1);
            OpenGL.glTexCoord2f(1.0f, 0.0f);
            OpenGL.glVertex3f((float)x2, 4.0f * (float)h / 5.0f, (float)y2);
            OpenGL.glTexCoord2f(1.0f, 0.2f);
            OpenGL.glVertex3f((float)x2, (float)h, (float)y2);
            OpenGL.glTexCoord2f(0.0f, 0.2f);
            OpenGL.glVertex3f((float)x1, (float)h, (float)y1);
            OpenGL.glEnd();
        }
    }
}
