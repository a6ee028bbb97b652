/*
 * Models a floor-standing box item with default drawer-unit dimensions and no fields of its own.
 * Its size, corner points and colour come from the base class. __Draw2D draws the plan-view
 * polygon with a divider line and corner handles. __Draw3D builds a textured box from the floor up
 * to its height, drawing four sides and a top but no bottom face.
 */
using System.Drawing;
using System.Windows.Forms;
using CsGL.OpenGL;

namespace RoomAndRoomItems
{
   public class Drawers : RectangularRoomItem
   {
      /// <summary>
      /// Sets the default size: 50 wide, 40 deep, 100 high.
      /// </summary>
      public Drawers() : base()
      {
         width = 50;
         depth = 40;
         height = 100;
         Color = Color.Wheat;
      }

      #region <graphics processing functions>
      /// <summary>
      /// Draws the plan view: the filled, outlined corner polygon, a divider line and a small
      /// handle square on each corner.
      /// </summary>
      protected override void __Draw2D(Graphics g)
      {
         SolidBrush br;
         Pen pen;
         Point[] pt;
         Point p1;
         Point p2;

         br = new SolidBrush(Color);
         pen = new Pen(Brushes.Black, 1);
         pt = new Point[] { P1, P2, P3, P4 };
         // The divider runs one fifth of the way from side P1-P2 toward P4-P3. For example, with
         // P1=(0,0) and P4=(0,40), p2 is (0,8).
         p1 = new Point((4 * P2.X + P3.X) / 5, (4 * P2.Y + P3.Y) / 5);
         p2 = new Point((4 * P1.X + P4.X) / 5, (4 * P1.Y + P4.Y) / 5);
         g.FillPolygon(br, pt);
         g.DrawPolygon(pen, pt);
         g.DrawLine(pen, p1, p2);
         // Selected items get filled 7x7 squares. Unselected items get outlined squares of width 6
         // over the same x-3..x+3 range.
         if (Selected)
         {
            g.FillRectangle(Brushes.Black, pt[0].X - 3, pt[0].Y - 3, 7, 7);
            g.FillRectangle(Brushes.Black, pt[1].X - 3, pt[1].Y - 3, 7, 7);
            g.FillRectangle(Brushes.Black, pt[2].X - 3, pt[2].Y - 3, 7, 7);
            g.FillRectangle(Brushes.Black, pt[3].X - 3, pt[3].Y - 3, 7, 7);
         }
         else
         {
            g.DrawRectangle(pen, pt[0].X - 3, pt[0].Y - 3, 6, 6);
            g.DrawRectangle(pen, pt[1].X - 3, pt[1].Y - 3, 6, 6);
            g.DrawRectangle(pen, pt[2].X - 3, pt[2].Y - 3, 6, 6);
            g.DrawRectangle(pen, pt[3].X - 3, pt[3].Y - 3, 6, 6);
         }
         // The brush and pen are created on every call, so they are disposed here.
         br.Dispose();
         pen.Dispose();
      }

      /// <summary>
      /// Draws five textured quads from the floor (y=0) to h: four sides and the top. No bottom
      /// face is drawn.
      /// </summary>
      protected override void __Draw3D()
      {
         double xa, za;
         double xb, zb;
         double xc, zc;
         double xd, zd;
         double h;

         // Shifts plan coordinates by 222 and 197 and divides by 200. For example, P2.Y=297 gives
         // zb=0.5.
         xa = (P1.X - 222) / 200d;
         za = (P1.Y - 197) / 200d;
         xb = (P2.X - 222) / 200d;
         zb = (P2.Y - 197) / 200d;
         xc = (P3.X - 222) / 200d;
         zc = (P3.Y - 197) / 200d;
         xd = (P4.X - 222) / 200d;
         zd = (P4.Y - 197) / 200d;
         // With the default height of 100, h is 0.5.
         h = height / 200d;
         // The A-B side uses texture 9, and the glColor3f tint applies to all later faces.
         OpenGL.glBindTexture(OpenGL.GL_TEXTURE_2D, RoomItem.parent.glc.view.texture[9]);
         OpenGL.glColor3f(Color.R / 255f, Color.G / 255f, Color.B / 255f);
         OpenGL.glBegin(OpenGL.GL_POLYGON);
         OpenGL.glTexCoord2d(0.0, 0.0);
         OpenGL.glVertex3f((float)xa, 0, (float)za);
         OpenGL.glTexCoord2d(1.0, 0.0);
         OpenGL.glVertex3f((float)xb, 0, (float)zb);
         OpenGL.glTexCoord2d(1.0, 1.0);
         OpenGL.glVertex3f((float)xb, (float)h, (float)zb);
         OpenGL.glTexCoord2d(0.0, 1.0);
         OpenGL.glVertex3f((float)xa, (float)h, (float)za);
         OpenGL.glEnd();
         // Texture 8 stays bound for the other three sides and the top.
         OpenGL.glBindTexture(OpenGL.GL_TEXTURE_2D, RoomItem.parent.glc.view.texture[8]);
         OpenGL.glBegin(OpenGL.GL_POLYGON);
         OpenGL.glTexCoord2d(0.0, 0.0);
         OpenGL.glVertex3f((float)xa, 0, (float)za);
         OpenGL.glTexCoord2d(1.0, 0.0);
         OpenGL.glVertex3f((float)xd, 0, (float)zd);
         OpenGL.glTexCoord2d(1.0, 1.0);
         OpenGL.glVertex3f((float)xd, (float)h, (float)zd);
         OpenGL.glTexCoord2d(0.0, 1.0);
         OpenGL.glVertex3f((float)xa, (float)h, (float)za);
         OpenGL.glEnd();
         OpenGL.glBegin(OpenGL.GL_POLYGON);
         OpenGL.glTexCoord2d(0.0, 0.0);
         OpenGL.glVertex3f((float)xc, 0, (float)zc);
         OpenGL.glTexCoord2d(1.0, 0.0);
         OpenGL.glVertex3f((float)xb, 0, (float)zb);
         OpenGL.glTexCoord2d(1.0, 1.0);
         OpenGL.glVertex3f((float)xb, (float)h, (float)zb);
         OpenGL.glTexCoord2d(0.0, 1.0);
         OpenGL.glVertex3f((float)xc, (float)h, (float)zc);
         OpenGL.glEnd();
         OpenGL.glBegin(OpenGL.GL_POLYGON);
         OpenGL.glTexCoord2d(0.0, 0.0);
         OpenGL.glVertex3f((float)xd, 0, (float)zd);
         OpenGL.glTexCoord2d(1.0, 0.0);
         OpenGL.glVertex3f((float)xc, 0, (float)zc);
         OpenGL.glTexCoord2d(1.0, 1.0);
         OpenGL.glVertex3f((float)xc, (float)h, (float)zc);
         OpenGL.glTexCoord2d(0.0, 1.0);
         OpenGL.glVertex3f((float)xd, (float)h, (float)zd);
         OpenGL.glEnd();
         // Top face at h, with corners taken in the order D, C, B, A.
         OpenGL.glBegin(OpenGL.GL_POLYGON);
         OpenGL.glTexCoord2d(0.0, 0.0);
         OpenGL.glVertex3f((float)xd, (float)h, (float)zd);
         OpenGL.glTexCoord2d(1.0, 0.0);
         OpenGL.glVertex3f((float)xc, (float)h, (float)zc);
         OpenGL.glTexCoord2d(1.0, 1.0);
         OpenGL.glVertex3f((float)xb, (float)h, (float)zb);
         OpenGL.glTexCoord2d(0.0, 1.0);
         OpenGL.glVertex3f((float)xa, (float)h, (float)za);
         OpenGL.glEnd();
      }
      #endregion
   }
}
