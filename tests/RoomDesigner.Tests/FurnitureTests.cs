/*
 * Adds furniture through the Add Furniture dialog, then places, edits, removes and saves it,
 * calling the forms' event handlers directly with built mouse and drag arguments. AddFurniture and
 * Place, also used by DesignerTests, double-click catalogue leaves and imitate a drag from the
 * furniture list onto the plan. The tests match the main window's list entries to ui.Furniture by
 * index, and a piece on the plan has its entry colored LimeGreen.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using RoomAndRoomItems;
using Xunit;

namespace RoomDesigner.Tests
{
	public class FurnitureTests
	{
		// opens Add Furniture... and double-clicks the catalogue's leaves of these names
		internal static void AddFurniture(Ui ui, params string[] names)
		{
			// Every leaf whose text matches counts, in whatever category, so a name given twice
			// adds the piece twice and a name matching nothing adds nothing.
			Ui.Answer((Action<Form>)delegate(Form dialog)
			{
				TreeView all = Ui.Get<TreeView>(dialog, "treeAll");
				foreach (string name in names)
					foreach (TreeNode category in all.Nodes)
						foreach (TreeNode leaf in category.Nodes)
							if (leaf.Text == name)
							{
								all.SelectedNode = leaf;
								Ui.Call(dialog, "treeAll_DoubleClick", all, EventArgs.Empty);
							}
			}, "&Done");
			ui.Menu("mnuAddFurniture");
		}

		// drags the n-th entry of the furniture list onto the plan
		internal static bool Place(Ui ui, int n, int x, int y)
		{
			// Pressing 5 px inside the entry's bounds selects the piece to be dragged.
			TreeNode node = ui.Form.treeSelected.Nodes[n];
			ui.Call("treeSelected_MouseDown", ui.Form.treeSelected, Ui.Mouse(node.Bounds.X + 5, node.Bounds.Y + 5));
			// Drag events carry screen coordinates, so the plan point is converted first.
			Point screen = ui.Plan.PointToScreen(new Point(x, y));
			// The payload comes from the room for the piece just selected.
			DragEventArgs drag = new DragEventArgs(new DataObject(ui.Room.GetDragData()), 0, screen.X, screen.Y, DragDropEffects.Move, DragDropEffects.None);
			ui.Call("picRoomPlan_DragEnter", ui.Plan, drag);
			ui.Call("picRoomPlan_DragOver", ui.Plan, drag);
			// The effect starts as None and stays so unless DragOver accepts the spot; a refused
			// spot, such as a wall, ends the drag with DragLeave and no drop.
			if (drag.Effect == DragDropEffects.None)
			{
				ui.Call("picRoomPlan_DragLeave", ui.Plan, EventArgs.Empty);
				return false;
			}
			ui.Call("picRoomPlan_DragDrop", ui.Plan, drag);
			return true;
		}

		[Fact]
		public void EveryCatalogueLeafIsAddedByDoubleClickOrDrag()
		{
			using (Ui ui = new Ui())
			{
				Ui.Answer((Action<Form>)delegate(Form dialog)
				{
					TreeView all = Ui.Get<TreeView>(dialog, "treeAll");
					TreeView selected = Ui.Get<TreeView>(dialog, "treeSelected");
					Assert.Equal(new string[] { "Beds", "Electronical Appliances", "Miscellenaous", "Seats", "Storage Furniture", "Tables and Desks" },
						new string[] { all.Nodes[0].Text, all.Nodes[1].Text, all.Nodes[2].Text, all.Nodes[3].Text, all.Nodes[4].Text, all.Nodes[5].Text });

					// a category adds nothing
					all.SelectedNode = all.Nodes[0];
					Ui.Call(dialog, "treeAll_DoubleClick", all, EventArgs.Empty);
					Assert.Empty(ui.Furniture);

					// Each leaf must add a piece whose class is the leaf text without spaces,
					// Double Bed giving DoubleBed, and the new list entry must take the leaf's
					// icon.
					foreach (TreeNode category in all.Nodes)
						foreach (TreeNode leaf in category.Nodes)
						{
							all.SelectedNode = leaf;
							Ui.Call(dialog, "treeAll_DoubleClick", all, EventArgs.Empty);
							RoomItem item = (RoomItem)ui.Furniture[ui.Furniture.Count - 1];
							Assert.Equal(leaf.Text.Replace(" ", ""), item.GetType().Name);
							Assert.Equal(leaf.ImageIndex, selected.Nodes[selected.Nodes.Count - 1].ImageIndex);
						}
					// The catalogue holds 26 leaves.
					Assert.Equal(26, ui.Furniture.Count);

					// Dropping the plain text of a leaf's name onto the dialog's list adds that
					// piece too, as the 27th.
					DragEventArgs drag = new DragEventArgs(new DataObject("Coffee Table"), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.None);
					Ui.Call(dialog, "treeSelected_DragOver", selected, drag);
					Ui.Call(dialog, "treeSelected_DragDrop", selected, drag);
					Assert.IsType<CoffeeTable>(ui.Furniture[26]);
					Assert.Equal(27, selected.Nodes.Count);
				}, "&Done");
				ui.Menu("mnuAddFurniture");

				// The main window's list holds what the dialog added once it closes.
				Assert.Equal(27, ui.Form.treeSelected.Nodes.Count);
				Assert.Equal("Double Bed", ui.Form.treeSelected.Nodes[0].Text);
				Assert.Equal(3, ui.Form.treeSelected.Nodes[0].ImageIndex);
			}
		}

		[Fact]
		public void EveryPieceIsPlacedOnThePlanByDragging()
		{
			using (Ui ui = new Ui())
			{
				// The larger plan fits the grid of 26 pieces below and the wall at y 900.
				ui.Plan.Size = new Size(1200, 1000);
				ui.Tool("tbarWall");
				ui.Drag(10, 900, 1100, 900);
				AddFurniture(ui, "Double Bed", "Single Bed", "Dishwasher", "Refrigerator", "Stove", "TV", "Washing Machine",
					"Bath", "Waste Basket", "WC", "Armchair", "Chair", "Sofa", "Stool", "Bedstand", "Bookcase", "Buffet", "Chest",
					"Cupboard", "Drawers", "Dressing Table", "Wardrobe", "Coffee Table", "Desk", "Rectangular Table", "Round Table");
				Assert.Equal(26, ui.Furniture.Count);

				// onto the wall it may not go
				Assert.False(Place(ui, 0, 10, 850));
				// A refused drop leaves the piece off the plan and its entry unmarked.
				Assert.False(((RoomItem)ui.Furniture[0]).Draw);
				Assert.NotEqual(Color.LimeGreen, ui.Form.treeSelected.Nodes[0].BackColor);

				for (int i = 0; i < 26; i++)
				{
					// Six to a row 190 apart, rows 220 apart: piece 7 goes to (210, 240).
					int x = 20 + (i % 6) * 190, y = 20 + (i / 6) * 220;
					Assert.True(Place(ui, i, x, y), ui.Furniture[i].GetType().Name);
					RoomItem item = (RoomItem)ui.Furniture[i];
					Assert.True(item.Draw);
					// The drop point becomes the piece's position unchanged.
					Assert.Equal(new Point(x, y), item.Position);
					Assert.Equal(Color.LimeGreen, ui.Form.treeSelected.Nodes[i].BackColor);
				}

				// each piece shows on the plan where it was dropped
				Bitmap plan = ui.PlanBitmap();
				for (int i = 0; i < 26; i++)
				{
					RoomItem item = (RoomItem)ui.Furniture[i];
					int dark = 0;
					for (int px = item.Position.X; px < item.Position.X + item.Width; px++)
						for (int py = item.Position.Y; py < item.Position.Y + item.Depth; py++)
							if (plan.GetPixel(px, py).ToArgb() != Color.White.ToArgb())
								dark++;
					// More than a quarter of the piece's footprint must differ from white.
					Assert.True(dark > item.Width * item.Depth / 4, item.GetType().Name + " is not drawn");
				}
			}
		}

		[Fact]
		public void PlacedPieceIsEditedLikeABlock()
		{
			using (Ui ui = new Ui())
			{
				AddFurniture(ui, "Desk", "Chair");
				Place(ui, 0, 50, 50);
				Place(ui, 1, 250, 50);
				RoomItem desk = (RoomItem)ui.Furniture[0];

				// selected on the plan, it is selected in the list too
				ui.Tool("tbarArrow");
				// A click without movement inside the desk, whose box starts at (50, 50).
				ui.Drag(60, 60, 60, 60);
				Assert.Same(ui.Form.treeSelected.Nodes[0], ui.Form.treeSelected.SelectedNode);
				Assert.True(desk.Selected);

				ui.Tool("tbarMove");
				// The drag moves by (20, 40), so the desk goes from (50, 50) to (70, 90).
				ui.Drag(60, 60, 80, 100);
				Assert.Equal(new Point(70, 90), desk.Position);
				// not onto the chair
				ui.Call("picRoomPlan_MouseDown", ui.Plan, Ui.Mouse(80, 100));
				// A move by (180, -40) would put the desk at (250, 50), where the chair stands, so
				// the desk stays put.
				ui.Call("picRoomPlan_MouseMove", ui.Plan, Ui.Mouse(260, 60));
				ui.Call("picRoomPlan_MouseUp", ui.Plan, Ui.Mouse(260, 60));
				Assert.Equal(new Point(70, 90), desk.Position);

				ui.Tool("tbarRotate");
				// Dragging toward a point below the desk turns it to 90 degrees.
				ui.Drag(80, 100, 70, 190);
				Assert.Equal(90, desk.Angle);

				// The color dialog is answered OK with navy before the tool opens it.
				Ui.Answer("OK", Color.Navy);
				ui.Tool("tbarColors");
				Assert.Equal(Color.Navy, desk.Color);

				// The first property box is the width and applies as soon as its text changes.
				ui.Form.txtProp1.Text = "100";
				Assert.Equal(100, desk.Width);
			}
		}

		[Fact]
		public void RemoveFromPlanKeepsThePieceAndDeleteDropsIt()
		{
			using (Ui ui = new Ui())
			{
				AddFurniture(ui, "Double Bed", "Bedstand");
				Place(ui, 0, 50, 50);
				Place(ui, 1, 250, 50);

				// The remove item acts here on the bedstand, the piece dropped last; its entry
				// goes back to white and stays in the list.
				ui.Menu("mItemFurnitureDropDownRemove");
				Assert.False(((RoomItem)ui.Furniture[1]).Draw);
				Assert.Equal(Color.White, ui.Form.treeSelected.Nodes[1].BackColor);
				Assert.Equal(2, ui.Form.treeSelected.Nodes.Count);
				// and it can be dragged on again
				Assert.True(Place(ui, 1, 300, 60));
				Assert.True(((RoomItem)ui.Furniture[1]).Draw);

				ui.Tool("tbarArrow");
				// A click inside the bed selects it, and Delete drops it from both the furniture
				// and the list.
				ui.Drag(60, 60, 60, 60);
				ui.Menu("mItemFurnitureDropDownDelete");
				Assert.IsType<Bedstand>(Assert.Single(ui.Furniture));
				Assert.Equal("Bedstand", Assert.Single(ui.Form.treeSelected.Nodes.Cast<TreeNode>()).Text);
			}
		}

		[Fact]
		public void FurnitureIsSavedAndLoadedWithTheRoom()
		{
			using (Ui ui = new Ui())
			{
				AddFurniture(ui, "Sofa", "TV");
				// Only the TV is placed, so the sofa is saved off the plan.
				Place(ui, 1, 200, 200);
				string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".rdf");
				Ui.Answer("Save", path);
				ui.Menu("mnuSaveState");
				ui.Menu("mnuNewRoom");
				// A new room empties the list.
				Assert.Empty(ui.Form.treeSelected.Nodes);

				Ui.Answer("Open", path);
				ui.Menu("mnuLoadState");
				Assert.IsType<Sofa>(ui.Furniture[0]);
				Assert.False(((RoomItem)ui.Furniture[0]).Draw);
				Assert.Equal(new Point(200, 200), ((RoomItem)ui.Furniture[1]).Position);
				Assert.True(((RoomItem)ui.Furniture[1]).Draw);
				Assert.Equal(new string[] { "Sofa", "TV" }, new string[] { ui.Form.treeSelected.Nodes[0].Text, ui.Form.treeSelected.Nodes[1].Text });
				Assert.Equal(Color.LimeGreen, ui.Form.treeSelected.Nodes[1].BackColor);
				File.Delete(path);
			}
		}
	}
}
