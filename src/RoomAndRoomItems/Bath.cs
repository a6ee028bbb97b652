/*
 * Defines a bath as a rectangular room item with a default size of 100 × 50 × 70 and a thistle
 * colour. __Draw2D paints the footprint P1–P4 as a filled polygon with an outline and a handle on
 * each corner. __Draw3D maps the same four corners into scene coordinates and emits textured
 * vertical walls from the floor up to the item's height.
 */
using System.Windows.Forms;
using System.Drawing;
using CsGL.OpenGL;

namespace RoomAndRoomItems
{
    public class Bath : RectangularRoomItem
    {
        public Bath()
        {
            width = 100;
            depth = 50;
            height = 70;
            Color = Color.Thistle;
        }
        protected override void __Draw2D(Graphics g)
        {
            SolidBrush Brush = new SolidBrush(this.Color);
            Pen Pen = new Pen(Brushes.Black, 1);
			Point[] pts = new Point[] { P1, P2, P3, P4 };
            g.FillPolygon(Brush, pts);
            g.DrawPolygon(Pen, pts);
            // Each handle is centred on its corner, spanning x−3 to x+3. When the item is selected
            // the handle is a filled 7×7 square. Otherwise it is a 6×6 outline, which GDI+ strokes
            // across the same 7-pixel span.
            if (this.Selected)
            {
                g.FillRectangle(Brushes.Black, pts[0].X - 3, pts[0].Y - 3, 7, 7);
                g.FillRectangle(Brushes.Black, pts[1].X - 3, pts[1].Y - 3, 7, 7);
                g.FillRectangle(Brushes.Black, pts[2].X - 3, pts[2].Y - 3, 7, 7);
                g.FillRectangle(Brushes.Black, pts[3].X - 3, pts[3].Y - 3, 7, 7);
            }
            else
            {
                g.DrawRectangle(Pen, pts[0].X - 3, pts[0].Y - 3, 6, 6);
                g.DrawRectangle(Pen, pts[1].X - 3, pts[1].Y - 3, 6, 6);
                g.DrawRectangle(Pen, pts[2].X - 3, pts[2].Y - 3, 6, 6);
                g.DrawRectangle(Pen, pts[3].X - 3, pts[3].Y - 3, 6, 6);
            }

            // The brush and pen hold GDI+ handles, so they are released here instead of being left
            // to the finalizer.
            Brush.Dispose();
            Pen.Dispose();
        }
        protected override void __Draw3D()
        {
            // Plan pixels become scene units by subtracting a fixed offset and dividing by 200,
            // with plan Y mapped to scene Z. For example, P1 = (422, 397) gives x1 = 1.0 and z1 =
            // 1.0.
            double x1 = (P1.X - 222) / 200.0;
            double z1 = (P1.Y - 197) / 200.0;
            double x2 = (P2.X - 222) / 200.0;
            double z2 = (P2.Y - 197) / 200.0;
            double x3 = (P3.X - 222) / 200.0;
            double z3 = (P3.Y - 197) / 200.0;
            double x4 = (P4.X - 222) / 200.0;
            double z4 = (P4.Y - 197) / 200.0;
            double y = this.height / 200.0;

            // The texture comes from the static parent's view table and is bound before glBegin,
            // because OpenGL does not accept a bind inside a Begin/End pair.
            OpenGL.glBindTexture(OpenGL.GL_TEXTURE_2D, RoomItem.parent.glc.view.texture[8]);
            OpenGL.glColor3f(this.Color.R / 255f, this.Color.G / 255f, this.Color.B / 255f);

            // Each quad is one side wall from y = 0 to y = height / 200, so a height of 70 reaches
            // 0.35. Texture coordinates 0–1 stretch the whole image over each face. Only the four
            // sides are emitted; there is no top or bottom quad.
            OpenGL.glBegin(OpenGL.GL_QUADS);
            OpenGL.glTexCoord2f(0f, 0f); OpenGL.glVertex3f((float)x4, 0f, (float)z4);
            OpenGL.glTexCoord2f(1f, 0f); OpenGL.glVertex3f((float)x3, 0f, (float)z3);
            OpenGL.glTexCoord2f(1f, 1f); OpenGL.glVertex3f((float)x3, (float)y, (float)z3);
            OpenGL.glTexCoord2f(0f, 1f); OpenGL.glVertex3f((float)x4, (float)y, (float)z4);
            OpenGL.glEnd();

            OpenGL.glBegin(OpenGL.GL_QUADS);
            OpenGL.glTexCoord2f(0f, 0f); OpenGL.glVertex3f((float)x1, 0f, (float)z1);
            OpenGL.glTexCoord2f(1f, 0f); OpenGL.glVertex3f((float)x4, 0f, (float)z4);
            OpenGL.glTexCoord2f(1f, 1f); OpenGL.glVertex3f((float)x4, (float)y, (float)z4);
            OpenGL.glTexCoord2f(0f, 1f); OpenGL.glVertex3f((float)x1, (float)y, (float)z1);
            OpenGL.glEnd();

			OpenGL.glBegin(OpenGL.GL_QUADS);
            OpenGL.glTexCoord2f(0f, 0f); OpenGL.glVertex3f((float)x3, 0f, (float)z3);
            OpenGL.glTexCoord2f(1f, 0f); OpenGL.glVertex3f((float)x2, 0f, (float)z2);
            OpenGL.glTexCoord2f(1f, 1f); OpenGL.glVertex3f((float)x2, (float)y, (float)z2);
            OpenGL.glTexCoord2f(0f, 1f); OpenGL.glVertex3f((float)x3, (float)y, (float)z3);
            OpenGL.glEnd();

			OpenGL.glBegin(OpenGL.GL_QUADS);
            OpenGL.glTexCoord2f(0f, 0f); OpenGL.glVertex3f((float)x1, 0f, (float)z1);
            OpenGL.glTexCoord2f(1f, 0f); OpenGL.glVertex3f((float)x2, 0f, (float)z2);
            OpenGL.glTexCoord2f(1f, 1f); OpenGL.glVertex3f((float)x2, (float)y, (float)z2);
            OpenGL.glTexCoord2f(0f, 1f); OpenGL.glVertex3f((float)x1, (float)y, (float)z1);
            OpenGL.glEnd();

			
        }
    }
    
}
