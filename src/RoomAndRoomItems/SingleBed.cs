/*
 * Draws a single bed in the 2D plan and the 3D view from the corner points P1 to P4 of
 * RectangularRoomItem. __Draw2D hatches the two-thirds away from the P1–P2 edge, draws one pillow
 * inset in the head third, outlines the footprint, and marks the corners with handles that are
 * filled only when Selected. __Draw3D converts the corners to OpenGL units, draws a capped
 * cylinder near the P1–P2 edge and a textured box of four sides and a top. Each transform is
 * reversed in order, so the modelview matrix is restored.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using CsGL.OpenGL;
using AnalyticGeo;

namespace RoomAndRoomItems
{
  /// <summary>
  /// Represents a single bed
  /// </summary>
  public class SingleBed : RectangularRoomItem
  {
    /// <value>
    /// Initializes a new single bed
    /// </value>
    public SingleBed()
    {
      // Default size: 90/200 = 0.45 is the cylinder length, 200/1600 = 0.125 the cylinder radius,
      // and 50/200 = 0.25 the box height before the 1.15 divisor.
      this.width = 90;
      this.depth = 200;
      this.height = 50;
      this.Color = Color.PaleVioletRed;
    }

    /// <inheritdoc/>
    protected override void __Draw2D(Graphics g)
    {
      HatchBrush hb = new HatchBrush(HatchStyle.DarkDownwardDiagonal, Color.Black, this.Color);
      Pen p = new Pen(Brushes.Black, 1);
      Point[] rect = new Point[4] { this.P1, this.P2, this.P3, this.P4 };
      // These points lie one third of the way along each long side, marking off the head third.
      // Unlike DoubleBed, this head third stays a single cell.
      Point P1 = new Point((2 * rect[0].X + 1 * rect[3].X) / 3, (2 * rect[0].Y + 1 * rect[3].Y) / 3);
      Point P2 = new Point((2 * rect[1].X + 1 * rect[2].X) / 3, (2 * rect[1].Y + 1 * rect[2].Y) / 3);
      Point[] rect2 = new Point[4] { P1, P2, rect[2], rect[3] };
      // l1 is the diagonal of the head cell rect[0], rect[1], P2, P1. Its length sets the inset
      // fraction 10 / l1.Length.
      Line l1 = new Line(rect[0], P2);
      // Each pillow corner moves toward the opposite corner of the cell along one of the two
      // diagonals. For example, with l1.Length = 40 the fraction is 0.25, so P1_ = 0.25·P2 +
      // 0.75·rect[0], 10 units in. The rect[1]–P1 diagonal reuses the same fraction.
      Point P1_ = new Point((int)((10 / l1.Length) * P2.X + (1 - (10 / l1.Length)) * rect[0].X), (int)((10 / l1.Length) * P2.Y + (1 - (10 / l1.Length)) * rect[0].Y));
      Point P2_ = new Point((int)((10 / l1.Length) * P1.X + (1 - (10 / l1.Length)) * rect[1].X), (int)((10 / l1.Length) * P1.Y + (1 - (10 / l1.Length)) * rect[1].Y));
      Point P0_ = new Point((int)((10 / l1.Length) * rect[0].X + (1 - (10 / l1.Length)) * P2.X), (int)((10 / l1.Length) * rect[0].Y + (1 - (10 / l1.Length)) * P2.Y));
      Point P02_ = new Point((int)((10 / l1.Length) * rect[1].X + (1 - (10 / l1.Length)) * P1.X), (int)((10 / l1.Length) * rect[1].Y + (1 - (10 / l1.Length)) * P1.Y));
      Point[] rect3_ = new Point[4] { P1_, P2_, P0_, P02_ };

      // The hatched areas are filled first, then the pillow outline, the dividing line and the
      // footprint, so the outlines remain on top.
      g.FillPolygon(hb, rect2);
      g.FillPolygon(hb, rect3_);
      g.DrawPolygon(p, rect3_);
      g.DrawLine(p, P1, P2);
      g.DrawPolygon(p, rect);
      if (this.Selected)
      {
        // Selected corners get filled 7×7 squares. Unselected ones get 6×6 outlines covering the
        // same pixels.
        g.FillRectangle(Brushes.Black, rect[0].X - 3, rect[0].Y - 3, 7, 7);
        g.FillRectangle(Brushes.Black, rect[1].X - 3, rect[1].Y - 3, 7, 7);
        g.FillRectangle(Brushes.Black, rect[2].X - 3, rect[2].Y - 3, 7, 7);
        g.FillRectangle(Brushes.Black, rect[3].X - 3, rect[3].Y - 3, 7, 7);
      }
      else
      {
        g.DrawRectangle(p, rect[0].X - 3, rect[0].Y - 3, 6, 6);
        g.DrawRectangle(p, rect[1].X - 3, rect[1].Y - 3, 6, 6);
        g.DrawRectangle(p, rect[2].X - 3, rect[2].Y - 3, 6, 6);
        g.DrawRectangle(p, rect[3].X - 3, rect[3].Y - 3, 6, 6);
      }
      hb.Dispose();
      p.Dispose();
    }

    /// <inheritdoc/>
    protected override void __Draw3D()
    {
      // The same mapping as DoubleBed: subtract the fixed offsets and divide by 200. For example,
      // Y = 297 gives (297 − 197) / 200 = 0.5.
      double X_P1 = ((double)this.P1.X - 222) / 200;
      double Y_P1 = ((double)this.P1.Y - 197) / 200;
      double X_P2 = ((double)this.P2.X - 222) / 200;
      double Y_P2 = ((double)this.P2.Y - 197) / 200;
      double X_P3 = ((double)this.P3.X - 222) / 200;
      double Y_P3 = ((double)this.P3.Y - 197) / 200;
      double X_P4 = ((double)this.P4.X - 222) / 200;
      double Y_P4 = ((double)this.P4.Y - 197) / 200;
      double height_ = (double)this.height / 200;
      // These points sit one sixth of the way from the head corners toward the foot corners. The
      // cylinder starts at P1 and its far cap is placed at P2.
      Point P1 = new Point((5 * this.P1.X + 1 * this.P4.X) / 6, (5 * this.P1.Y + 1 * this.P4.Y) / 6);
      Point P2 = new Point((5 * this.P2.X + 1 * this.P3.X) / 6, (5 * this.P2.Y + 1 * this.P3.Y) / 6);
      double X_P1_c = ((double)P1.X - 222) / 200;
      double Y_P1_c = ((double)P1.Y - 197) / 200;
      double X_P2_c = ((double)P2.X - 222) / 200;
      double Y_P2_c = ((double)P2.Y - 197) / 200;

      OpenGL.glBindTexture(OpenGL.GL_TEXTURE_2D, RoomItem.parent.glc.view.texture[6]);
      OpenGL.glColor3f((float)Color.R / 255, (float)Color.G / 255, (float)Color.B / 255);
      // The cylinder is lifted to height_/1.45 and shifted back in Z by its radius. It is turned
      // 90° so its axis runs along X, then by −Angle degrees to follow the bed's rotation.
      OpenGL.glTranslatef((float)X_P1_c, (float)height_ / 1.45F, (float)(Y_P1_c - depth / 1600.0));
      OpenGL.glRotatef(90, 0, 1, 0);
      OpenGL.glRotatef((float)-this.Angle, 0, 1, 0);
      GLU.gluCylinder(RoomItem.parent.glc.view.quadratic, ((double)depth / 1600), ((double)depth / 1600), ((double)this.width / 200), 32, 32);
      GLU.gluDisk(RoomItem.parent.glc.view.quadratic, .0, ((double)depth / 1600), 32, 32);
      OpenGL.glRotatef((float)this.Angle, 0, 1, 0);
      OpenGL.glRotatef(-90, 0, 1, 0);
      // This undoes the two rotations and the translation in reverse order. Without it, the far
      // cap and the box would inherit the cylinder's transform.
      OpenGL.glTranslatef((float)-X_P1_c, -((float)height_ / 1.45F), (float)-(Y_P1_c - depth / 1600.0));

      // Only a disk is drawn here, closing the far end of the cylinder. It is reversed the same
      // way.
      OpenGL.glTranslatef((float)X_P2_c, (float)height_ / 1.45F, (float)(Y_P2_c - depth / 1600.0));
      OpenGL.glRotatef(90, 0, 1, 0);
      OpenGL.glRotatef((float)-this.Angle, 0, 1, 0);
      GLU.gluDisk(RoomItem.parent.glc.view.quadratic, .0, ((double)depth / 1600), 32, 32);
      OpenGL.glRotatef((float)this.Angle, 0, 1, 0);
      OpenGL.glRotatef(-90, 0, 1, 0);
      OpenGL.glTranslatef((float)-X_P2_c, -((float)height_ / 1.45F), (float)-(Y_P2_c - depth / 1600.0));

      // The same texture and colour are set again, so the box does not depend on the state left by
      // the block above.
      OpenGL.glBindTexture(OpenGL.GL_TEXTURE_2D, RoomItem.parent.glc.view.texture[6]);
      OpenGL.glColor3f((float)Color.R / 255, (float)Color.G / 255, (float)Color.B / 255);
      // The sides go from 0 to height_/1.15 (0.25/1.15 ≈ 0.217 by default). Texture coordinates
      // from 0 to 2 span the texture twice on each face.
      OpenGL.glBegin(OpenGL.GL_POLYGON);
      OpenGL.glTexCoord2f(0, 0);
      OpenGL.glVertex3f((float)X_P4, .0F, (float)Y_P4);
      OpenGL.glTexCoord2f(2, 0);
      OpenGL.glVertex3f((float)X_P3, .0F, (float)Y_P3);
      OpenGL.glTexCoord2f(2, 2);
      OpenGL.glVertex3f((float)X_P3, (float)(height_ / 1.15), (float)Y_P3);
      OpenGL.glTexCoord2f(0, 2);
      OpenGL.glVertex3f((float)X_P4, (float)(height_ / 1.15), (float)Y_P4);
      OpenGL.glEnd();

      OpenGL.glBegin(OpenGL.GL_POLYGON);
      OpenGL.glTexCoord2f(0, 0);
      OpenGL.glVertex3f((float)X_P1, .0F, (float)Y_P1);
      OpenGL.glTexCoord2f(2, 0);
      OpenGL.glVertex3f((float)X_P4, .0F, (float)Y_P4);
      OpenGL.glTexCoord2f(2, 2);
      OpenGL.glVertex3f((float)X_P4, (float)(height_ / 1.15), (float)Y_P4);
      OpenGL.glTexCoord2f(0, 2);
      OpenGL.glVertex3f((float)X_P1, (float)(height_ / 1.15), (float)Y_P1);
      OpenGL.glEnd();

      OpenGL.glBegin(OpenGL.GL_POLYGON);
      OpenGL.glTexCoord2f(0, 0);
      OpenGL.glVertex3f((float)X_P3, .0F, (float)Y_P3);
      OpenGL.glTexCoord2f(2, 0);
      OpenGL.glVertex3f((float)X_P2, .0F, (float)Y_P2);
      OpenGL.glTexCoord2f(2, 2);
      OpenGL.glVertex3f((float)X_P2, (float)(height_ / 1.15), (float)Y_P2);
      OpenGL.glTexCoord2f(0, 2);
      OpenGL.glVertex3f((float)X_P3, (float)(height_ / 1.15), (float)Y_P3);
      OpenGL.glEnd();

      OpenGL.glBegin(OpenGL.GL_POLYGON);
      OpenGL.glTexCoord2f(0, 0);
      OpenGL.glVertex3f((float)X_P1, .0F, (float)Y_P1);
      OpenGL.glTexCoord2f(2, 0);
      OpenGL.glVertex3f((float)X_P2, .0F, (float)Y_P2);
      OpenGL.glTexCoord2f(2, 2);
      OpenGL.glVertex3f((float)X_P2, (float)(height_ / 1.15), (float)Y_P2);
      OpenGL.glTexCoord2f(0, 2);
      OpenGL.glVertex3f((float)X_P1, (float)(height_ / 1.15), (float)Y_P1);
      OpenGL.glEnd();

      // The top face at the same height closes the box.
      OpenGL.glBegin(OpenGL.GL_POLYGON);
      OpenGL.glTexCoord2f(0, 0);
      OpenGL.glVertex3f((float)X_P4, (float)(height_ / 1.15), (float)Y_P4);
      OpenGL.glTexCoord2f(2, 0);
      OpenGL.glVertex3f((float)X_P3, (float)(height_ / 1.15), (float)Y_P3);
      OpenGL.glTexCoord2f(2, 2);
      OpenGL.glVertex3f((float)X_P2, (float)(height_ / 1.15), (float)Y_P2);
      OpenGL.glTexCoord2f(0, 2);
      OpenGL.glVertex3f((float)X_P1, (float)(height_ / 1.15), (float)Y_P1);
      OpenGL.glEnd();
    }
  }
}
