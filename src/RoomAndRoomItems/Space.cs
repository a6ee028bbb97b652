/*
 * Represents a flat rectangular area that is drawn only in the plan view, as a dotted-diamond
 * hatch over P1–P4, with no 3D geometry and no ray hits. Its properties panel edits width, depth
 * and angle through three text boxes on the shared RoomItem.parent form. Each box's Tag holds the
 * last value shown, so UpdateProperties can spot edits, which means ShowProperties must run first
 * to seed those Tags.
 */
using System;
using System.Windows.Forms;

using AnalyticGeo;

namespace RoomAndRoomItems
{
    public class Space : RectangularRoomItem
    {
        /// <summary>
        /// Only the colour is set here; width and depth keep the base class values.
        /// </summary>
        public Space()
        {
            Color = System.Drawing.Color.LightGray;
        }

        public Space(int w, int d)
        {
            Color = System.Drawing.Color.LightGray;
            width = w;
            depth = d;
        }

        protected override void __Draw2D(System.Drawing.Graphics g)
        {
            // The hatch uses the item colour as the foreground and white as the background.
            System.Drawing.Drawing2D.HatchBrush operturBrush
                                    = new System.Drawing.Drawing2D.HatchBrush(System.Drawing.Drawing2D.HatchStyle.DottedDiamond,
                                              this.Color, System.Drawing.Color.White);
            System.Drawing.Pen operturePen = new System.Drawing.Pen
                                                    (System.Drawing.Brushes.Black, 1.0f);

            System.Drawing.Point[] pp
                                = { P1, P2, P3, P4 };

            g.FillPolygon(operturBrush, pp);
            g.DrawPolygon(operturePen, pp);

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
                g.DrawRectangle(operturePen, pp[0].X - 3, pp[0].Y - 3, 6, 6);
                g.DrawRectangle(operturePen, pp[1].X - 3, pp[1].Y - 3, 6, 6);
                g.DrawRectangle(operturePen, pp[2].X - 3, pp[2].Y - 3, 6, 6);
                g.DrawRectangle(operturePen, pp[3].X - 3, pp[3].Y - 3, 6, 6);
            }
            operturBrush.Dispose();
            operturePen.Dispose();
        }

        /// <summary>
        /// Left empty, so the item adds nothing to the 3D scene.
        /// </summary>
        protected override void __Draw3D()
        {
        }

        /// <summary>
        /// Always returns false, so a ray test never reports a hit on this item.
        /// </summary>
        public override bool TestCollision(Vector3D rayStart, Vector3D rayDirection)
        {
            return false;
        }

        public override void ShowProperties()
        {
            RoomItem.parent.Prepare3Properties();

            RoomItem.parent.labProp1.Text = "Width";
            RoomItem.parent.labProp2.Text = "Depth";
            RoomItem.parent.labProp3.Text = "Angle";
            RoomItem.parent.labCm1.Text = "cm";
            RoomItem.parent.labCm2.Text = "cm";
            RoomItem.parent.labCm3.Text = "deg";

            // Absolute values are shown because width and depth may be stored negative. The Tag
            // gets the same string, so an untouched box compares equal in UpdateProperties.
            int abs_width = System.Math.Abs(width);
            int abs_depth = System.Math.Abs(depth);

            RoomItem.parent.txtProp1.Tag = abs_width.ToString();
            RoomItem.parent.txtProp1.Text = (string)RoomItem.parent.txtProp1.Tag;

            RoomItem.parent.txtProp2.Tag = abs_depth.ToString();
            RoomItem.parent.txtProp2.Text = (string)RoomItem.parent.txtProp2.Tag;

            RoomItem.parent.txtProp3.Tag = Angle.ToString();
            RoomItem.parent.txtProp3.Text = (string)RoomItem.parent.txtProp3.Tag;

            RoomItem.parent.WriteItemDetails( RoomItem.ClassNameToText(this.GetType().ToString()) +
                                    ", P1:" + P1.ToString() + " P2:" + P2.ToString() +
                                    " P3:" + P3.ToString() + " P4:" + P4.ToString());
        }

        public override void UpdateProperties(bool updateTags)
        {
            // Only boxes whose text differs from their Tag are parsed. Convert.ToInt32 throws
            // FormatException for non-numeric text and OverflowException outside the Int32 range,
            // after refresh has already been set. When updateTags is false the Tag keeps its old
            // value, so the same edit is detected again on the next call.
            if (RoomItem.parent.txtProp1.Text != (string)RoomItem.parent.txtProp1.Tag)
            {
                refresh = true;
                if (updateTags)
                    RoomItem.parent.txtProp1.Tag = RoomItem.parent.txtProp1.Text;
                width = Convert.ToInt32(RoomItem.parent.txtProp1.Text);
            }

            if (RoomItem.parent.txtProp2.Text != (string)RoomItem.parent.txtProp2.Tag)
            {
                refresh = true;
                if (updateTags)
                    RoomItem.parent.txtProp2.Tag = RoomItem.parent.txtProp2.Text;
                depth = Convert.ToInt32(RoomItem.parent.txtProp2.Text);
            }

            if (RoomItem.parent.txtProp3.Text != (string)RoomItem.parent.txtProp3.Tag)
            {
                refresh = true;
                if (updateTags)
                    RoomItem.parent.txtProp3.Tag = RoomItem.parent.txtProp3.Text;
                // The angle is parsed as whole degrees.
                Angle = Convert.ToInt32(RoomItem.parent.txtProp3.Text);
            }

            // Runs even when no box changed; the refresh flag records whether any value did.
            Refresh();
        }
    }
}
