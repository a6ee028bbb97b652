/*
 * Models a box-shaped room item that sits above the floor and keeps its height above the floor
 * through comparison, copying and text save/load. The base class supplies the corner points P1 to
 * P4, the width, depth, height and Angle; the drawing overrides turn these into a 2D plan polygon
 * and a 3D textured box lifted by that distance. ShowProperties fills five shared editor text
 * boxes and stores each shown value in the box's Tag. UpdateProperties then reads back only the
 * boxes whose Text no longer matches that Tag, so ShowProperties must run first.
 */
using System;
using CsGL.OpenGL;
using System.Windows.Forms;
using System.Drawing;

namespace RoomAndRoomItems
{
   public class Cupboard : RectangularRoomItem
   {
      /// <summary>
      /// Height of the box's bottom above the floor. It is saved after the base data, compared in
      /// Same, copied in CopyTo and used as the 3D base height y.
      /// </summary>
      private int distanceFromFloor;

      /// <summary>
      /// Sets the default size: 60 wide, 50 deep, 55 high, with the bottom raised by 100.
      /// </summary>
      public Cupboard() : base()
      {
         width = 60;
         depth = 50;
         height = 55;
         distanceFromFloor = 100;
         Color = Color.Wheat;
      }

      /// <summary>
      /// Two items are the same only when the base comparison passes, the other item is exactly a
      /// Cupboard and both have the same distanceFromFloor.
      /// </summary>
      public override bool Same(RoomItem item)
      {
         bool b;

         b = base.Same(item);
         // GetType equality rejects any subclass of Cupboard, not just unrelated items, so b
         // becomes false for them.
         if (item.GetType() == typeof(Cupboard))
            b &= (distanceFromFloor == ((Cupboard)item).distanceFromFloor);
         else
            b = false;
         return b;
      }

      /// <summary>
      /// After the base copy, the extra field is copied only when the target is a Cupboard; other
      /// targets get just the base data.
      /// </summary>
      protected override void CopyTo(RoomItem dest)
      {
         base.CopyTo(dest);
         if (dest is Cupboard)
            ((Cupboard)dest).distanceFromFloor = distanceFromFloor;
      }
      #region <file management functions>
      /// <summary>
      /// Appends this item's own field after the base data, for example "...|100".
      /// </summary>
      public override string ToString()
      {
         string str;

         str = base.ToString();
         return str + "|" + distanceFromFloor.ToString();
      }

      /// <summary>
      /// Reverses ToString. The base class parses everything before the last "|", and this method
      /// parses the number after it; it returns false if either step fails.
      /// </summary>
      protected override bool FromString(string itemData)
      {
         int idx;

         // The last "|" is used because the base data may itself contain "|" separators.
         idx = itemData.LastIndexOf("|");
         if (!base.FromString(itemData.Substring(0, idx))) return false;
         // item's specific data are stored beyond the last "|" character
         try
         {
            // For "...|100" this parses 100; text that is not a number is caught and makes the
            // method return false.
            distanceFromFloor = Convert.ToInt32(itemData.Substring(idx + 1));
         }
         catch { return false; }
         return true;
      }
      #endregion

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
         // Places the divider one fifth of the way from side P1-P2 toward side P4-P3, using
         // integer division. For example, with P2=(0,0) and P3=(50,0), p1 is (10,0).
         p1 = new Point((4 * P2.X + P3.X) / 5, (4 * P2.Y + P3.Y) / 5);
         p2 = new Point((4 * P1.X + P4.X) / 5, (4 * P1.Y + P4.Y) / 5);
         g.FillPolygon(br, pt);
         g.DrawPolygon(pen, pt);
         g.DrawLine(pen, p1, p2);
         // Selected items get filled 7x7 handles spanning x-3..x+3. Unselected items get outlined
         // squares of width 6, which cover the same pixels.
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
      /// Draws six textured quads for the box: four sides, the top and the bottom, each running
      /// from height y to y+h.
      /// </summary>
      protected override void __Draw3D()
      {
         double xa, za;
         double xb, zb;
         double xc, zc;
         double xd, zd;
         double h;
         double y;

         // Plan coordinates are shifted by 222 and 197 and divided by 200. For example, P1.X=422
         // gives xa=1.0, and plan Y becomes the 3D z axis.
         xa = (P1.X - 222) / 200d;
         za = (P1.Y - 197) / 200d;
         xb = (P2.X - 222) / 200d;
         zb = (P2.Y - 197) / 200d;
         xc = (P3.X - 222) / 200d;
         zc = (P3.Y - 197) / 200d;
         xd = (P4.X - 222) / 200d;
         zd = (P4.Y - 197) / 200d;
         h = height / 200d;
         // With the defaults, y=100/200=0.5 and h=55/200=0.275, so the top sits at 0.775.
         y = distanceFromFloor / 200d;
         // The A-B side uses texture 10, and glColor3f tints every following face with the item
         // colour.
         OpenGL.glBindTexture(OpenGL.GL_TEXTURE_2D, RoomItem.parent.glc.view.texture[10]);
         OpenGL.glColor3f(Color.R / 255f, Color.G / 255f, Color.B / 255f);
         OpenGL.glBegin(OpenGL.GL_POLYGON);
         OpenGL.glTexCoord2d(0.0, 0.0);
         OpenGL.glVertex3f((float)xa, (float)y, (float)za);
         OpenGL.glTexCoord2d(1.0, 0.0);
         OpenGL.glVertex3f((float)xb, (float)y, (float)zb);
         OpenGL.glTexCoord2d(1.0, 1.0);
         OpenGL.glVertex3f((float)xb, (float)(y + h), (float)zb);
         OpenGL.glTexCoord2d(0.0, 1.0);
         OpenGL.glVertex3f((float)xa, (float)(y + h), (float)za);
         OpenGL.glEnd();
         // Texture 8 stays bound for all remaining faces, including the top and bottom.
         OpenGL.glBindTexture(OpenGL.GL_TEXTURE_2D, RoomItem.parent.glc.view.texture[8]);
         OpenGL.glBegin(OpenGL.GL_POLYGON);
         OpenGL.glTexCoord2d(0.0, 0.0);
         OpenGL.glVertex3f((float)xa, (float)y, (float)za);
         OpenGL.glTexCoord2d(1.0, 0.0);
         OpenGL.glVertex3f((float)xd, (float)y, (float)zd);
         OpenGL.glTexCoord2d(1.0, 1.0);
         OpenGL.glVertex3f((float)xd, (float)(y + h), (float)zd);
         OpenGL.glTexCoord2d(0.0, 1.0);
         OpenGL.glVertex3f((float)xa, (float)(y + h), (float)za);
         OpenGL.glEnd();
         OpenGL.glBegin(OpenGL.GL_POLYGON);
         OpenGL.glTexCoord2d(0.0, 0.0);
         OpenGL.glVertex3f((float)xc, (float)y, (float)zc);
         OpenGL.glTexCoord2d(1.0, 0.0);
         OpenGL.glVertex3f((float)xb, (float)y, (float)zb);
         OpenGL.glTexCoord2d(1.0, 1.0);
         OpenGL.glVertex3f((float)xb, (float)(y + h), (float)zb);
         OpenGL.glTexCoord2d(0.0, 1.0);
         OpenGL.glVertex3f((float)xc, (float)(y + h), (float)zc);
         OpenGL.glEnd();
         OpenGL.glBegin(OpenGL.GL_POLYGON);
         OpenGL.glTexCoord2d(0.0, 0.0);
         OpenGL.glVertex3f((float)xd, (float)y, (float)zd);
         OpenGL.glTexCoord2d(1.0, 0.0);
         OpenGL.glVertex3f((float)xc, (float)y, (float)zc);
         OpenGL.glTexCoord2d(1.0, 1.0);
         OpenGL.glVertex3f((float)xc, (float)(y + h), (float)zc);
         OpenGL.glTexCoord2d(0.0, 1.0);
         OpenGL.glVertex3f((float)xd, (float)(y + h), (float)zd);
         OpenGL.glEnd();
         // Top face at y+h, with corners taken in the order D, C, B, A.
         OpenGL.glBegin(OpenGL.GL_POLYGON);
         OpenGL.glTexCoord2d(0.0, 0.0);
         OpenGL.glVertex3f((float)xd, (float)(y + h), (float)zd);
         OpenGL.glTexCoord2d(1.0, 0.0);
         OpenGL.glVertex3f((float)xc, (float)(y + h), (float)zc);
         OpenGL.glTexCoord2d(1.0, 1.0);
         OpenGL.glVertex3f((float)xb, (float)(y + h), (float)zb);
         OpenGL.glTexCoord2d(0.0, 1.0);
         OpenGL.glVertex3f((float)xa, (float)(y + h), (float)za);
         OpenGL.glEnd();
         // Bottom face at y, which is needed because the raised box is open underneath otherwise.
         OpenGL.glBegin(OpenGL.GL_POLYGON);
         OpenGL.glTexCoord2d(0.0, 0.0);
         OpenGL.glVertex3f((float)xd, (float)y, (float)zd);
         OpenGL.glTexCoord2d(1.0, 0.0);
         OpenGL.glVertex3f((float)xc, (float)y, (float)zc);
         OpenGL.glTexCoord2d(1.0, 1.0);
         OpenGL.glVertex3f((float)xb, (float)y, (float)zb);
         OpenGL.glTexCoord2d(0.0, 1.0);
         OpenGL.glVertex3f((float)xa, (float)y, (float)za);
         OpenGL.glEnd();
      }
      #endregion

      /// <summary>
      /// Labels the five shared property boxes and fills them with this item's width, height,
      /// depth, bottom and angle. It also writes the class name and corner points to the details
      /// line.
      /// </summary>
      public override void ShowProperties()
      {
         RoomItem.parent.Prepare5Properties();
         RoomItem.parent.labProp1.Text = "Width";
         RoomItem.parent.labProp2.Text = "Height";
         RoomItem.parent.labProp3.Text = "Depth";
         RoomItem.parent.labProp4.Text = "Bottom";
         RoomItem.parent.labProp5.Text = "Angle";
         RoomItem.parent.labCm1.Text = "cm";
         RoomItem.parent.labCm2.Text = "cm";
         RoomItem.parent.labCm3.Text = "cm";
         RoomItem.parent.labCm4.Text = "cm";
         RoomItem.parent.labCm5.Text = "deg";
         // Each value goes into Tag before Text, so Text equals Tag until the user edits the box.
         RoomItem.parent.txtProp1.Tag = width.ToString();
         RoomItem.parent.txtProp1.Text = (string)RoomItem.parent.txtProp1.Tag;
         RoomItem.parent.txtProp2.Tag = height.ToString();
         RoomItem.parent.txtProp2.Text = (string)RoomItem.parent.txtProp2.Tag;
         RoomItem.parent.txtProp3.Tag = depth.ToString();
         RoomItem.parent.txtProp3.Text = (string)RoomItem.parent.txtProp3.Tag;
         RoomItem.parent.txtProp4.Tag = distanceFromFloor.ToString();
         RoomItem.parent.txtProp4.Text = (string)RoomItem.parent.txtProp4.Tag;
         RoomItem.parent.txtProp5.Tag = Angle.ToString();
         RoomItem.parent.txtProp5.Text = (string)RoomItem.parent.txtProp5.Tag;
         RoomItem.parent.WriteItemDetails(RoomItem.ClassNameToText(GetType().ToString()) + ", P1:" + P1.ToString() + " P2:" + P2.ToString() + " P3:" + P3.ToString() + " P4:" + P4.ToString());
      }

      /// <summary>
      /// Applies only the edited boxes. When updateTags is true, each changed Tag takes the new
      /// text, so a repeat call does not apply it again. Convert.ToInt32 throws on non-numeric
      /// text, and this method does not catch it.
      /// </summary>
      public override void UpdateProperties(bool updateTags)
      {
         if (RoomItem.parent.txtProp1.Text != (string)RoomItem.parent.txtProp1.Tag)
         {
            // refresh is set only for width, depth and angle changes. Height and bottom changes
            // leave it untouched, and neither value is used in __Draw2D.
            refresh = true;
            if (updateTags)
               RoomItem.parent.txtProp1.Tag = (object)RoomItem.parent.txtProp1.Text;
            width = Convert.ToInt32(RoomItem.parent.txtProp1.Text);
         }
         if (RoomItem.parent.txtProp2.Text != (string)RoomItem.parent.txtProp2.Tag)
         {
            if (updateTags)
               RoomItem.parent.txtProp2.Tag = (object)RoomItem.parent.txtProp2.Text;
            height = Convert.ToInt32(RoomItem.parent.txtProp2.Text);
         }
         if (RoomItem.parent.txtProp3.Text != (string)RoomItem.parent.txtProp3.Tag)
         {
            refresh = true;
            if (updateTags)
               RoomItem.parent.txtProp3.Tag = (object)RoomItem.parent.txtProp3.Text;
            depth = Convert.ToInt32(RoomItem.parent.txtProp3.Text);
         }
         if (RoomItem.parent.txtProp4.Text != (string)RoomItem.parent.txtProp4.Tag)
         {
            if (updateTags)
               RoomItem.parent.txtProp4.Tag = (object)RoomItem.parent.txtProp4.Text;
            distanceFromFloor = Convert.ToInt32(RoomItem.parent.txtProp4.Text);
         }
         if (RoomItem.parent.txtProp5.Text != (string)RoomItem.parent.txtProp5.Tag)
         {
            refresh = true;
            if (updateTags)
               RoomItem.parent.txtProp5.Tag = (object)RoomItem.parent.txtProp5.Text;
            Angle = Convert.ToInt32(RoomItem.parent.txtProp5.Text);
         }
         // Called on every pass, whether or not any box changed.
         Refresh();
      }
   }
}
