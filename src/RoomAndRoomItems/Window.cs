/*
 * Base for windows set into a wall. It adds a sill height (the distance from the floor) to the
 * linear item's geometry, with defaults of height 100 and sill 50. The sill is carried through
 * copying and appended as the last field of the pipe-delimited text form, ahead of any field a
 * subclass adds. ShowProperties loads length, height, sill and angle into the parent's property
 * boxes and stores each shown value in the box's Tag. UpdateProperties then applies only the boxes
 * whose text no longer matches that Tag, and afterwards calls Refresh.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using CsGL.OpenGL;
using AnalyticGeo;

namespace RoomAndRoomItems
{
	public abstract class Window : LinearRoomItem
	{
		/// <summary>
		/// Height of the window's lower edge above the floor, in the same units as height.
		/// </summary>
		protected int distanceFromFloor;

		public Window()
		{
			this.Color = System.Drawing.Color.Blue;
			this.height = 100;
			this.distanceFromFloor = 50;
		}

		protected override void CopyTo(RoomItem dest)
		{
			base.CopyTo(dest);
			// Window is abstract, so any concrete target that is a Window passes this check.
			if (dest.GetType().IsSubclassOf(typeof(Window)))
			{
				((Window)dest).distanceFromFloor = this.distanceFromFloor;
			}
		}

		public override string ToString()
		{
			return base.ToString() + "|" + this.distanceFromFloor.ToString();
		}

		protected override bool FromString(string itemData)
		{
			// For "...|50|True" from Window1Wing, the subclass strips "True" first, so this call
			// sees "...|50". Here "50" becomes the sill and the rest goes to the base.
			int idx = itemData.LastIndexOf("|");
			if (!base.FromString(itemData.Substring(0, idx)))
			{
				return false;
			}
			try
			{
				this.distanceFromFloor = Convert.ToInt32(itemData.Substring(idx + 1));
			}
			catch
			{
				return false;
			}
			return true;
		}

		public override void ShowProperties()
		{
			RoomItem.parent.Prepare4Properties();
			RoomItem.parent.labProp1.Text = "Length";
			RoomItem.parent.labProp2.Text = "Height";
			RoomItem.parent.labProp3.Text = "Bottom";
			RoomItem.parent.labProp4.Text = "Angle";
			RoomItem.parent.labCm1.Text = "cm";
			RoomItem.parent.labCm2.Text = "cm";
			RoomItem.parent.labCm3.Text = "cm";
			RoomItem.parent.labCm4.Text = "deg";
			// The Tag keeps the shown text so UpdateProperties can tell which boxes were edited.
			RoomItem.parent.txtProp1.Tag = this.width.ToString();
			RoomItem.parent.txtProp1.Text = (string)RoomItem.parent.txtProp1.Tag;
			RoomItem.parent.txtProp2.Tag = this.height.ToString();
			RoomItem.parent.txtProp2.Text = (string)RoomItem.parent.txtProp2.Tag;
			RoomItem.parent.txtProp3.Tag = this.distanceFromFloor.ToString();
			RoomItem.parent.txtProp3.Text = (string)RoomItem.parent.txtProp3.Tag;
			RoomItem.parent.txtProp4.Tag = this.Angle.ToString();
			RoomItem.parent.txtProp4.Text = (string)RoomItem.parent.txtProp4.Tag;
			RoomItem.parent.WriteItemDetails(RoomItem.ClassNameToText(this.GetType().ToString()) + ", P1:" + this.P1.ToString() + " P2:" + this.P2.ToString());
		}

		public override void UpdateProperties(bool updateTags)
		{
			// Text that differs from the Tag counts as an edit. Convert.ToInt32 throws on
			// non-numeric text, and nothing here catches it.
			if (RoomItem.parent.txtProp1.Text != (string)RoomItem.parent.txtProp1.Tag)
			{
				this.refresh = true;
				// With updateTags false the old Tag stays, so the same box counts as edited again
				// on the next call.
				if (updateTags)
				{
					RoomItem.parent.txtProp1.Tag = RoomItem.parent.txtProp1.Text;
				}
				this.width = Convert.ToInt32(RoomItem.parent.txtProp1.Text);
			}
			// Height and bottom edits do not raise refresh, unlike length and angle edits.
			if (RoomItem.parent.txtProp2.Text != (string)RoomItem.parent.txtProp2.Tag)
			{
				if (updateTags)
				{
					RoomItem.parent.txtProp2.Tag = RoomItem.parent.txtProp2.Text;
				}
				this.height = Convert.ToInt32(RoomItem.parent.txtProp2.Text);
			}
			if (RoomItem.parent.txtProp3.Text != (string)RoomItem.parent.txtProp3.Tag)
			{
				if (updateTags)
				{
					RoomItem.parent.txtProp3.Tag = RoomItem.parent.txtProp3.Text;
				}
				this.distanceFromFloor = Convert.ToInt32(RoomItem.parent.txtProp3.Text);
			}
			if (RoomItem.parent.txtProp4.Text != (string)RoomItem.parent.txtProp4.Tag)
			{
				this.refresh = true;
				if (updateTags)
				{
					RoomItem.parent.txtProp4.Tag = RoomItem.parent.txtProp4.Text;
				}
				this.Angle = Convert.ToInt32(RoomItem.parent.txtProp4.Text);
			}
			this.Refresh();
		}

		public override System.Drawing.Point[] Points
		{
			get
			{
				return new Point[]
				{
					this.P1,
					this.P2,
					this.P3,
					this.P4
				};
			}
		}

		public override System.Drawing.Point[] Corners
		{
			get
			{
				// This returns the base class's Points, not the four-point list above.
				return base.Points;
			}
		}
	}
}
