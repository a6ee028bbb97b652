/*
 * Keeps a room plan as two ordered lists, building blocks and furniture, and tracks at most one
 * selected item through two indices, where -1 means none. Every edit (create, move, rotate, flip,
 * property update, drag) is first applied to a clone, and it is committed to the real item only
 * when ChangeAllowed finds no overlap with the other building blocks or drawn furniture. Furniture
 * indices double as node indices in the parent's treeSelected tree, so selecting and deleting
 * furniture touches that tree at the same position. Plans are saved as text: a header line
 * followed by one line per item. The room is drawn in 2D with the selected item on top, drawn in
 * 3D through OpenGL, and can be hit-tested with a ray.
 */
using System;
using System.IO;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using CsGL.OpenGL;
using AnalyticGeo;
using RoomDesigner;

namespace RoomAndRoomItems
{
	public partial class Room
	{
		// index of the selected building block, -1 if none
		private int selectedBuildingBlock;
		// index of the selected furniture item, -1 if none
		private int selectedFurniture;
		// walls, columns, doors and windows
		private ArrayList buildingBlocks;
		// furniture items
		private ArrayList furniture;

		/// <summary>
		/// Both lists start empty and both selection indices start at the -1 sentinel that every
		/// selection test checks.
		/// </summary>
		public Room()
		{
			buildingBlocks = new ArrayList();
			furniture = new ArrayList();
			selectedBuildingBlock = -1;
			selectedFurniture = -1;
		}

		/// <summary>
		/// Writes the header "blockCount furnitureCount planHeight planWidth", e.g. "4 2 300 400",
		/// then every building block before any furniture, one ToString line each; LoadFromFile
		/// uses blockCount to split them back apart. Any exception gives false.
		/// </summary>
		public bool SaveToFile(string filepath, int planHeight, int planWidth)
		{
			try
			{
				FileStream stream = File.Create(filepath);
				try
				{
					StreamWriter writer = new StreamWriter(stream);
					try
					{
						// header: item counts and plan size
						writer.WriteLine("{0} {1} {2} {3}", buildingBlocks.Count, furniture.Count, planHeight, planWidth);

						IEnumerator enu = buildingBlocks.GetEnumerator();
						while (enu.MoveNext())
							writer.WriteLine(((RoomItem)enu.Current).ToString());

						enu = furniture.GetEnumerator();
						while (enu.MoveNext())
							writer.WriteLine(((RoomItem)enu.Current).ToString());
					}
					finally
					{
						writer.Close();
					}
				}
				finally
				{
					stream.Close();
				}
			}
			catch
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Clears the current plan first, then parses the header and the item lines. Height is
		/// stored before width, so a header "4 2 300 400" yields Size(400, 300).
		/// </summary>
		public Size LoadFromFile(string filepath)
		{
			SelectNone();
			furniture.Clear();
			buildingBlocks.Clear();
			RoomItem.parent.treeSelected.Nodes.Clear();

			Size planSize = Size.Empty;
			try
			{
				try
				{
					FileStream stream = File.Open(filepath, FileMode.Open, FileAccess.Read);
					try
					{
						StreamReader reader = new StreamReader(stream);
						try
						{
							string line = reader.ReadLine();
							if (line == null)
								throw new Exception();

							string[] header = line.Split(new char[] {' '});
							if (header.Length != 4)
								throw new Exception();

							int buildingBlockCount = Convert.ToInt32(header[0]);
							int furnitureCount = Convert.ToInt32(header[1]);
							int planHeight = Convert.ToInt32(header[2]);
							int planWidth = Convert.ToInt32(header[3]);
							planSize = new Size(planWidth, planHeight);

							// The first buildingBlockCount lines become building blocks; the rest
							// are handed to frmSelectFurniture.addItem.
							for (int i = 0; i < buildingBlockCount + furnitureCount; i++)
							{
								line = reader.ReadLine();
								if (line == null)
									throw new Exception();

								RoomItem item = RoomItem.CreateItemFromString(line);
								if (item == null)
									throw new Exception();

								if (i < buildingBlockCount)
									buildingBlocks.Add(item);
								else
									frmSelectFurniture.addItem(item);
							}
						}
						finally
						{
							reader.Close();
						}
					}
					finally
					{
						stream.Close();
					}
				}
				catch
				{
					// Any read or parse error becomes Size.Empty, which the outer finally treats
					// as failure. A header with zero width and height is also treated as failure.
					planSize = Size.Empty;
				}
			}
			finally
			{
				// on failure leave an empty room
				if (planSize == Size.Empty)
				{
					furniture.Clear();
					buildingBlocks.Clear();
					RoomItem.parent.treeSelected.Nodes.Clear();
				}
				// The plan is redrawn whether loading succeeded or not.
				RoomItem.parent.RedrawRoomPlan();
			}

			return planSize;
		}

		/// <summary>
		/// Snaps the cursor to a nearby building-block corner, then tests a moved clone. On success
		/// the original item, not the clone, is added and selected.
		/// </summary>
		public bool CreateOnPlan(RoomItem item, Point cursor)
		{
			SelectNone();

			RoomItem test = item.Clone();
			Point corner = NearbyBuildingBlockCorner(cursor);
			if (!corner.IsEmpty)
				cursor = corner;
			test.Move(cursor);

			if (ChangeAllowed(test))
			{
				buildingBlocks.Add(item);
				selectedBuildingBlock = buildingBlocks.Count - 1;
				SelectedItem.Move(cursor);
				SelectedItem.Draw = true;
				SelectedItem.Selected = true;
				return true;
			}

			return false;
		}

		/// <summary>
		/// Called while a new block is being stretched. A rejected position hides the block and its
		/// properties, but it stays selected so a later cursor can reshow it.
		/// </summary>
		public bool ChangeOnPlan(Point cursor)
		{
			if (selectedBuildingBlock != -1)
			{
				RoomItem test = SelectedItem.Clone();
				Point corner = NearbyBuildingBlockCorner(cursor);
				if (!corner.IsEmpty)
					cursor = corner;
				test.DuringCreate(cursor);

				if (ChangeAllowed(test))
				{
					SelectedItem.DuringCreate(cursor);
					SelectedItem.Draw = true;
					SelectedItem.ShowProperties();
					return true;
				}

				SelectedItem.Draw = false;
				SelectedItem.HideProperties();
			}

			return false;
		}

		/// <summary>
		/// Finishes the block started by CreateOnPlan. If the result is empty or collides, the
		/// block is removed through DeleteSelectedItem.
		/// </summary>
		public bool CompleteOnPlan(Point cursor)
		{
			if (selectedBuildingBlock != -1)
			{
				RoomItem test = SelectedItem.Clone();
				Point corner = NearbyBuildingBlockCorner(cursor);
				if (!corner.IsEmpty)
					cursor = corner;
				test.AfterCreate(cursor);

				if (!test.isEmpty && ChangeAllowed(test))
				{
					SelectedItem.AfterCreate(cursor);
					return true;
				}

				DeleteSelectedItem();
			}

			return false;
		}

		/// <summary>
		/// Empty items are not added, and the return value reports whether the item was added.
		/// </summary>
		public bool AddFurniture(RoomItem item)
		{
			if (!item.isEmpty)
				furniture.Add(item);

			return !item.isEmpty;
		}

		/// <summary>
		/// HideProperties is reached through SelectedItem, so it must run before the index is reset
		/// to -1.
		/// </summary>
		public void SelectNone()
		{
			RoomItem.parent.treeSelected.SelectedNode = null;

			if (selectedBuildingBlock != -1)
			{
				SelectedItem.HideProperties();
				RoomItem item = (RoomItem)buildingBlocks[selectedBuildingBlock];
				selectedBuildingBlock = -1;
				item.Selected = false;
			}

			if (selectedFurniture != -1)
			{
				SelectedItem.HideProperties();
				RoomItem item = (RoomItem)furniture[selectedFurniture];
				selectedFurniture = -1;
				item.Selected = false;
			}
		}

		/// <summary>
		/// Building blocks are hit-tested first and the first hit wins. Hidden furniture cannot be
		/// hit, and a furniture hit only selects the tree node at the same index without setting
		/// selectedFurniture here.
		/// </summary>
		public bool SelectOnPlan(Point point)
		{
			SelectNone();

			int i = 0;
			IEnumerator enu = buildingBlocks.GetEnumerator();
			while (enu.MoveNext())
			{
				RoomItem item = (RoomItem)enu.Current;
				if (item.Contains(point))
				{
					selectedBuildingBlock = i;
					item.Selected = true;
					return true;
				}
				i++;
			}

			// furniture is selected through the furniture list
			i = 0;
			enu = furniture.GetEnumerator();
			while (enu.MoveNext())
			{
				RoomItem item = (RoomItem)enu.Current;
				if (item.Draw && item.Contains(point))
				{
					RoomItem.parent.treeSelected.SelectedNode = RoomItem.parent.treeSelected.Nodes[i];
					return true;
				}
				i++;
			}

			return false;
		}

		/// <summary>
		/// Unlike SelectNone, this neither clears the tree selection nor hides properties. An
		/// out-of-range index leaves nothing selected.
		/// </summary>
		public bool SelectOnFurnitureList(int index)
		{
			if (selectedBuildingBlock != -1)
			{
				RoomItem item = (RoomItem)buildingBlocks[selectedBuildingBlock];
				selectedBuildingBlock = -1;
				item.Selected = false;
			}

			if (selectedFurniture != -1)
			{
				RoomItem item = (RoomItem)furniture[selectedFurniture];
				selectedFurniture = -1;
				item.Selected = false;
			}

			if (index >= 0 && index < furniture.Count)
			{
				selectedFurniture = index;
				RoomItem item = (RoomItem)furniture[selectedFurniture];
				item.Selected = true;
				return true;
			}

			return false;
		}

		public bool AnItemSelected()
		{
			return selectedFurniture != -1 || selectedBuildingBlock != -1;
		}

		/// <summary>
		/// Snapping uses the first item corner that lies near a building-block corner. For example,
		/// an item corner at (98,50) near a block corner at (100,50) offsets the cursor by (2,0)
		/// before re-testing.
		/// </summary>
		public bool MoveSelectedItem(Point cursor)
		{
			if (selectedFurniture != -1 || selectedBuildingBlock != -1)
			{
				RoomItem test = SelectedItem.Clone();
				test.Move(cursor);

				// snap to the first nearby corner
				Point[] itemCorners = test.Corners;
				for (int i = 0; i < itemCorners.Length; i++)
				{
					Point corner = NearbyBuildingBlockCorner(itemCorners[i]);
					if (!corner.IsEmpty)
					{
						cursor.Offset(corner.X - itemCorners[i].X, corner.Y - itemCorners[i].Y);
						test.Move(cursor);
						break;
					}
				}

				if (ChangeAllowed(test))
				{
					SelectedItem.Move(cursor);
					return true;
				}
			}

			return false;
		}

		public bool RotateSelectedItem(Point cursor)
		{
			if (selectedFurniture != -1 || selectedBuildingBlock != -1)
			{
				RoomItem test = SelectedItem.Clone();
				test.Rotate(cursor);

				if (ChangeAllowed(test))
				{
					SelectedItem.Rotate(cursor);
					return true;
				}
			}

			return false;
		}

		public bool FlipSelectedItem()
		{
			if (selectedFurniture != -1 || selectedBuildingBlock != -1)
			{
				RoomItem test = SelectedItem.Clone();
				test.Flip();

				if (ChangeAllowed(test))
				{
					SelectedItem.Flip();
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Hidden furniture gets property changes without a collision check. A rejected change is
		/// rolled back on the clone through RestoreProperties.
		/// </summary>
		public bool UpdateSelectedItem()
		{
			if (selectedFurniture != -1 || selectedBuildingBlock != -1)
			{
				RoomItem test = SelectedItem.Clone();
				test.UpdateProperties(false);

				if (!SelectedItem.Draw || ChangeAllowed(test))
				{
					SelectedItem.UpdateProperties(true);
					return true;
				}

				test.RestoreProperties();
			}

			return false;
		}

		/// <summary>
		/// For furniture, the tree node at the same index is removed so the list and the tree stay
		/// in step.
		/// </summary>
		public void DeleteSelectedItem()
		{
			if (selectedBuildingBlock != -1)
			{
				SelectedItem.HideProperties();
				buildingBlocks.RemoveAt(selectedBuildingBlock);
				selectedBuildingBlock = -1;
			}
			else if (selectedFurniture != -1)
			{
				SelectedItem.HideProperties();
				int index = selectedFurniture;
				furniture.RemoveAt(selectedFurniture);
				selectedFurniture = -1;
				RoomItem.parent.treeSelected.Nodes.RemoveAt(index);
			}

			SelectNone();
			RoomItem.parent.RedrawRoomPlan();
		}

		public void HideSelectedItem()
		{
			if (selectedFurniture != -1)
			{
				SelectedItem.Draw = false;
				RoomItem.parent.RedrawRoomPlan();
			}
		}

		/// <summary>
		/// Only furniture not yet shown on the plan can be dragged onto it.
		/// </summary>
		public bool SelectedItemCanBeDragged()
		{
			if (selectedFurniture == -1)
				return false;

			return !SelectedItem.Draw;
		}

		/// <summary>
		/// The drag payload is the selected furniture's type name, or "None" when no furniture is
		/// selected.
		/// </summary>
		public string GetDragData()
		{
			if (selectedFurniture != -1)
				return SelectedItem.GetType().ToString();

			return "None";
		}

		/// <summary>
		/// A valid position shows the item at the cursor; an invalid one hides it rather than
		/// drawing it in a colliding spot.
		/// </summary>
		public bool DragSelectedItem(Point cursor)
		{
			if (selectedFurniture != -1)
			{
				RoomItem test = SelectedItem.Clone();
				test.Move(cursor);

				if (ChangeAllowed(test))
				{
					RoomItem item = SelectedItem;
					item.Draw = true;
					item.Move(cursor);
					return true;
				}

				SelectedItem.Draw = false;
			}

			return false;
		}

		public void HideDraggedItem()
		{
			if (selectedFurniture != -1)
				SelectedItem.Draw = false;
		}

		public void Draw2D(Graphics g)
		{
			// draw the selected item last so that it stays on top
			int i = 0;
			IEnumerator enu = buildingBlocks.GetEnumerator();
			while (enu.MoveNext())
			{
				if (i != selectedBuildingBlock)
					((RoomItem)enu.Current).Draw2D(g);
				i++;
			}

			i = 0;
			enu = furniture.GetEnumerator();
			while (enu.MoveNext())
			{
				if (i != selectedFurniture)
					((RoomItem)enu.Current).Draw2D(g);
				i++;
			}

			if (selectedFurniture != -1 || selectedBuildingBlock != -1)
				SelectedItem.Draw2D(g);
		}

		/// <summary>
		/// Draws a fixed 10 by 10 square floor at y=0 and a ceiling at Height/200, the same 200
		/// plan units per scene unit that TestCollision uses; a 250-high wall puts the ceiling at
		/// 1.25.
		/// </summary>
		public void Draw3D()
		{
			// floor
			OpenGL.glColor3f(1f, 0f, 0f);
			OpenGL.glBegin(OpenGL.GL_POLYGON);
			OpenGL.glTexCoord2f(0f, 0f);
			OpenGL.glVertex3f(-5f, 0f, 5f);
			OpenGL.glTexCoord2f(1f, 0f);
			OpenGL.glVertex3f(5f, 0f, 5f);
			OpenGL.glTexCoord2f(1f, 1f);
			OpenGL.glVertex3f(5f, 0f, -5f);
			OpenGL.glTexCoord2f(0f, 1f);
			OpenGL.glVertex3f(-5f, 0f, -5f);
			OpenGL.glEnd();

			// ceiling
			double ceiling = Height / 200d;
			OpenGL.glColor3f(1f, 1f, 1f);
			OpenGL.glBegin(OpenGL.GL_POLYGON);
			OpenGL.glTexCoord2f(0f, 0f);
			OpenGL.glVertex3f(-5f, (float)ceiling, 5f);
			OpenGL.glTexCoord2f(1f, 0f);
			OpenGL.glVertex3f(5f, (float)ceiling, 5f);
			OpenGL.glTexCoord2f(1f, 1f);
			OpenGL.glVertex3f(5f, (float)ceiling, -5f);
			OpenGL.glTexCoord2f(0f, 1f);
			OpenGL.glVertex3f(-5f, (float)ceiling, -5f);
			OpenGL.glEnd();

			for (int i = 0; i < buildingBlocks.Count; i++)
			{
				RoomItem item = (RoomItem)buildingBlocks[i];
				item.Draw3D();
			}

			for (int i = 0; i < furniture.Count; i++)
			{
				RoomItem item = (RoomItem)furniture[i];
				item.Draw3D();
			}
		}

		/// <summary>
		/// Maps the ray into plan coordinates by scaling by 200 and offsetting x by 222 and z by
		/// 197. Zeroing the vertical direction keeps the test horizontal at height 5, and only
		/// drawn items can be hit.
		/// </summary>
		public bool TestCollision(Vector3D rayStart, Vector3D rayDirection)
		{
			// convert from 3D scene coordinates to plan coordinates
			rayStart.X = 200f * rayStart.X + 222f;
			rayStart.Y = 5f;
			rayStart.Z = 200f * rayStart.Z + 197f;
			rayDirection.X = 200f * rayDirection.X;
			rayDirection.Y = 0f;
			rayDirection.Z = 200f * rayDirection.Z;

			bool collision;
			for (int i = 0; i < buildingBlocks.Count; i++)
			{
				RoomItem item = (RoomItem)buildingBlocks[i];
				collision = item.Draw && item.TestCollision(rayStart, rayDirection);
				if (collision)
					return true;
			}

			for (int i = 0; i < furniture.Count; i++)
			{
				RoomItem item = (RoomItem)furniture[i];
				collision = item.Draw && item.TestCollision(rayStart, rayDirection);
				if (collision)
					return true;
			}

			return false;
		}

		public Color SelectedItemColor
		{
			get
			{
				if (selectedFurniture != -1 || selectedBuildingBlock != -1)
					return SelectedItem.Color;

				return Color.White;
			}
			set
			{
				if (selectedFurniture != -1 || selectedBuildingBlock != -1)
					SelectedItem.Color = value;
			}
		}

		public Point SelectedItemPosition
		{
			get
			{
				if (selectedFurniture != -1 || selectedBuildingBlock != -1)
					return SelectedItem.Position;

				return Point.Empty;
			}
		}

		/// <summary>
		/// Midpoint of the bounding box of all building-block points, using integer division. With
		/// no building blocks every bound stays -1, giving (-1,-1).
		/// </summary>
		public Point RoomCenter
		{
			get
			{
				bool first = true;
				int minX = -1;
				int minY = -1;
				int maxX = -1;
				int maxY = -1;

				IEnumerator enu = buildingBlocks.GetEnumerator();
				while (enu.MoveNext())
				{
					Point[] p = ((RoomItem)enu.Current).Points;
					for (int i = 0; i < p.Length; i++)
					{
						if (first || p[i].X < minX)
							minX = p[i].X;
						if (first || p[i].X > maxX)
							maxX = p[i].X;
						if (first || p[i].Y < minY)
							minY = p[i].Y;
						if (first || p[i].Y > maxY)
							maxY = p[i].Y;
						first = false;
					}
				}

				return new Point((maxX + minX) / 2, (maxY + minY) / 2);
			}
		}

		// height of the highest wall
		public int Height
		{
			// Only items whose exact type is Wall count, so a plan with no walls returns 0.
			get
			{
				int height = 0;
				for (int i = 0; i < buildingBlocks.Count; i++)
				{
					RoomItem item = (RoomItem)buildingBlocks[i];
					if (item.GetType() == typeof(Wall) && item.Height > height)
						height = item.Height;
				}

				return height;
			}
		}

		/// <summary>
		/// The selected item is skipped by index so an edited clone does not collide with its own
		/// original. Hidden furniture is ignored.
		/// </summary>
		private bool ChangeAllowed(RoomItem updatedItem)
		{
			int i = 0;
			IEnumerator enu = buildingBlocks.GetEnumerator();
			while (enu.MoveNext())
			{
				if (i != selectedBuildingBlock && updatedItem.Contains((RoomItem)enu.Current))
					return false;
				i++;
			}

			i = 0;
			enu = furniture.GetEnumerator();
			while (enu.MoveNext())
			{
				if (i != selectedFurniture && ((RoomItem)enu.Current).Draw && updatedItem.Contains((RoomItem)enu.Current))
					return false;
				i++;
			}

			return true;
		}

		/// <summary>
		/// Returns Point.Empty when no corner is near. The selected building block is skipped so it
		/// never snaps to itself.
		/// </summary>
		private Point NearbyBuildingBlockCorner(Point point)
		{
			Point corner = Point.Empty;
			int i = 0;
			IEnumerator enu = buildingBlocks.GetEnumerator();
			while (enu.MoveNext())
			{
				if (i != selectedBuildingBlock)
				{
					corner = ((RoomItem)enu.Current).NearbyCorner(point);
					if (!corner.IsEmpty)
						break;
				}
				i++;
			}

			return corner;
		}

		/// <summary>
		/// If both indices were set, the building block would win. Null means no selection, which
		/// is why callers check the indices before using this.
		/// </summary>
		private RoomItem SelectedItem
		{
			get
			{
				if (selectedBuildingBlock != -1)
					return (RoomItem)buildingBlocks[selectedBuildingBlock];

				if (selectedFurniture != -1)
					return (RoomItem)furniture[selectedFurniture];

				return null;
			}
		}
	}
}
