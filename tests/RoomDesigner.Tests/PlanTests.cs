/*
 * Tests the room plan by choosing a tool from the toolbar or a menu and calling the main form's
 * mouse handlers with built events. The tests cover drawing each kind of building block, refusing
 * empty or colliding ones, snapping ends to corners, and selecting, moving, turning, flipping,
 * deleting, coloring and editing through the properties. The rendered plan bitmap checks what is
 * drawn, and the plan's cursor shows refusals. Two tests stand apart: one on Line equality and one
 * on resizing the plan by its handles.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AnalyticGeo;
using RoomAndRoomItems;
using Xunit;

namespace RoomDesigner.Tests
{
	public class PlanTests
	{
		[Fact]
		public void EveryBuildingBlockIsDrawnWithItsTool()
		{
			using (Ui ui = new Ui())
			{
				// Parallel to kinds: the tool at each index must make the block type at the same
				// index.
				string[] tools = { "tbarWall", "mItemDoor1Wing", "mItemDoor2Wing", "mItemDoorSliding", "mItemWindow1Wing",
					"mItemWindow2Wing", "mItemWindowSliding", "mItemColumnRect", "mItemColumnRound", "mItemStairsRect",
					"mItemStairsRound", "tbarFireplace", "tbarRadiator", "tbarSpace" };
				Type[] kinds = { typeof(Wall), typeof(Door1Wing), typeof(Door2Wing), typeof(DoorSliding), typeof(Window1Wing),
					typeof(Window2Wing), typeof(WindowSliding), typeof(RectangularColumn), typeof(RoundColumn), typeof(RectangularStairs),
					typeof(RoundStairs), typeof(Fireplace), typeof(Radiator), typeof(Space) };
				for (int i = 0; i < tools.Length; i++)
				{
					// Toolbar buttons are pressed with Tool, menu items with Menu.
					if (tools[i].StartsWith("tbar"))
						ui.Tool(tools[i]);
					else
						ui.Menu(tools[i]);
					// walls, doors and windows are drawn along a line, the others across a box
					int x = 20 + (i % 5) * 80, y = 20 + (i / 5) * 100, depth = (i < 7) ? 0 : 50;
					ui.Call("picRoomPlan_MouseDown", ui.Plan, Ui.Mouse(x, y));
					ui.Call("picRoomPlan_MouseMove", ui.Plan, Ui.Mouse(x + 50, y + depth));
					// The properties group shows during the drag, before the button is released.
					Assert.True(ui.Form.grpProperties.Visible, tools[i]);
					ui.Call("picRoomPlan_MouseUp", ui.Plan, Ui.Mouse(x + 50, y + depth));

					// Each drag adds exactly one block, positioned at its press point.
					Assert.Equal(i + 1, ui.Blocks.Count);
					RoomItem item = (RoomItem)ui.Blocks[i];
					Assert.IsType(kinds[i], item);
					Assert.Equal(new Point(x, y), item.Position);
				}

				// each kind shows on the plan near where it was drawn
				Bitmap plan = ui.PlanBitmap();
				for (int i = 0; i < tools.Length; i++)
				{
					int x = 20 + (i % 5) * 80, y = 20 + (i / 5) * 100;
					int dark = 0;
					// The same 51 by 51 box is scanned whatever the block's shape; a pixel below
					// 0.9 brightness counts, and more than 20 of them are needed.
					for (int px = x; px <= x + 50; px++)
						for (int py = y; py <= y + 50; py++)
							if (plan.GetPixel(px, py).GetBrightness() < 0.9)
								dark++;
					Assert.True(dark > 20, kinds[i].Name + " is not drawn");
				}
				// the stairs' 13 steps (200 cm high) show 12 lines, the last one 4 px above the bottom edge
				Assert.True(plan.GetPixel(365, 166).GetBrightness() < 0.5);
			}
		}

		[Fact]
		public void EmptyOrCollidingBlocksAreNotKeptAndEndsSnap()
		{
			using (Ui ui = new Ui())
			{
				ui.Tool("tbarWall");
				ui.Drag(50, 50, 250, 50);
				// a click without a drag makes nothing
				ui.Drag(100, 150, 100, 150);
				Assert.Single(ui.Blocks);

				// a column across the wall is refused while it is drawn, and not kept
				ui.Menu("mItemColumnRect");
				// The box from (100, 30) to (130, 80) crosses the wall at y 50.
				ui.Call("picRoomPlan_MouseDown", ui.Plan, Ui.Mouse(100, 30));
				ui.Call("picRoomPlan_MouseMove", ui.Plan, Ui.Mouse(130, 80));
				Assert.Equal(Cursors.No, ui.Plan.Cursor);
				ui.Call("picRoomPlan_MouseUp", ui.Plan, Ui.Mouse(130, 80));
				Assert.Single(ui.Blocks);

				// a wall started and ended close to corners snaps to them
				ui.Tool("tbarWall");
				// The start is 2 px from the first wall's end at (250, 50) and moves onto it; the
				// end, with no corner near, stays at (249, 200).
				ui.Drag(252, 51, 249, 200);
				Assert.Equal(2, ui.Blocks.Count);
				Assert.Equal(new Point(250, 50), ((RoomItem)ui.Blocks[1]).Position);
				Assert.Equal(new Point(249, 200), ((RoomItem)ui.Blocks[1]).Points[1]);
			}
		}

		[Fact]
		public void ArrowSelectsWhatIsClicked()
		{
			using (Ui ui = new Ui())
			{
				ui.Menu("mItemColumnRect");
				// The column covers 100 to 150 each way; choosing the arrow tool selects nothing
				// by itself.
				ui.Drag(100, 100, 150, 150);
				ui.Tool("tbarArrow");
				Assert.False(ui.Room.AnItemSelected());

				// A click at the column's center selects it, shows its properties and names it in
				// the status bar's second panel.
				ui.Drag(125, 125, 125, 125);
				Assert.True(((RoomItem)ui.Blocks[0]).Selected);
				Assert.True(ui.Form.grpProperties.Visible);
				Assert.StartsWith("Rectangular Column", ui.Get<StatusBar>("sbarInfoPanels").Panels[1].Text);

				// A click on empty plan clears the selection.
				ui.Drag(300, 300, 300, 300);
				Assert.False(ui.Room.AnItemSelected());
				Assert.False(ui.Form.grpProperties.Visible);
			}
		}

		[Fact]
		public void MoveRotateAndFlipTheSelectedItem()
		{
			using (Ui ui = new Ui())
			{
				ui.Tool("tbarWall");
				// A wall along x 20, and a door drawn 50 long and level from (40, 100).
				ui.Drag(20, 20, 20, 300);
				ui.Menu("mItemDoor1Wing");
				ui.Drag(40, 100, 90, 100);
				RoomItem door = (RoomItem)ui.Blocks[1];

				// rotate turns it toward the cursor, but not into the wall
				ui.Tool("tbarRotate");
				// The drag toward (40, 200) leaves the angle at 0; the one toward (90, 50) sets
				// 315.
				ui.Drag(60, 110, 40, 200);
				Assert.Equal(0, door.Angle);
				ui.Drag(60, 110, 90, 50);
				Assert.Equal(315, door.Angle);

				// the grab offset is kept
				ui.Tool("tbarMove");
				// The drag moves by (160, 50), taking the door from (40, 100) to (200, 150).
				ui.Drag(42, 100, 202, 150);
				Assert.Equal(new Point(200, 150), door.Position);
				// a corner near another block's corner snaps to it
				ui.Drag(200, 150, 22, 302);
				// Released at (22, 302), the door's position is 2 px from the wall's end at (20,
				// 300) and snaps there.
				Assert.Equal(new Point(20, 300), door.Position);
				// a move into the wall is refused
				ui.Call("picRoomPlan_MouseDown", ui.Plan, Ui.Mouse(50, 300));
				// A move by (-10, -100) would put the door at (10, 200), across the wall at x 20,
				// so the cursor turns to No and the position stays.
				ui.Call("picRoomPlan_MouseMove", ui.Plan, Ui.Mouse(40, 200));
				Assert.Equal(Cursors.No, ui.Plan.Cursor);
				ui.Call("picRoomPlan_MouseUp", ui.Plan, Ui.Mouse(40, 200));
				Assert.Equal(new Point(20, 300), door.Position);

				ui.Tool("tbarArrow");
				ui.Drag(50, 300, 50, 300);
				Assert.True(door.Selected);
				// The text form ends with the flip state: True before the flip and False after.
				Assert.EndsWith("|True", door.ToString());
				ui.Tool("tbarFlip");
				Assert.EndsWith("|False", door.ToString());
				// the copy that each change is tried on keeps the hinge side
				Assert.EndsWith("|False", door.Clone().ToString());
				// A window flipped on its own keeps that state in its copy too.
				Window1Wing window = new Window1Wing();
				window.Flip();
				Assert.EndsWith("|False", window.Clone().ToString());
			}
		}

		[Fact]
		public void DeleteRemovesTheSelectedItem()
		{
			using (Ui ui = new Ui())
			{
				ui.Tool("tbarWall");
				ui.Drag(20, 20, 200, 20);
				ui.Drag(200, 20, 200, 200);
				ui.Tool("tbarArrow");
				// A click at (100, 20) on the first wall selects it, and Delete leaves only the
				// second wall, which starts at (200, 20).
				ui.Drag(100, 20, 100, 20);
				ui.Tool("tbarDelete");
				Assert.Equal(new Point(200, 20), ((RoomItem)Assert.Single(ui.Blocks)).Position);
				Assert.False(ui.Room.AnItemSelected());
			}
		}

		[Fact]
		public void ChangeColorColorsTheSelectedItem()
		{
			using (Ui ui = new Ui())
			{
				ui.Menu("mItemColumnRect");
				ui.Drag(100, 100, 150, 150);
				// The color dialog is answered OK with red.
				Ui.Answer("OK", Color.Red);
				ui.Tool("tbarColors");
				Assert.Equal(Color.Red, ui.Room.SelectedItemColor);
				// A copy keeps the color, and the column's center pixel is drawn red.
				Assert.Equal(Color.Red, ((RoomItem)ui.Blocks[0]).Clone().Color);
				Assert.Equal(Color.Red.ToArgb(), ui.PlanBitmap().GetPixel(125, 125).ToArgb());
			}
		}

		[Fact]
		public void PropertiesResizeTurnOrAreRestored()
		{
			using (Ui ui = new Ui())
			{
				ui.Tool("tbarWall");
				// A wall along x 200 bounds how far the column at (100, 100) may grow.
				ui.Drag(200, 20, 200, 300);
				ui.Menu("mItemColumnRect");
				ui.Drag(100, 100, 150, 150);
				RoomItem column = (RoomItem)ui.Blocks[1];
				// The first box shows the width, 50, and the fourth box the angle.
				Assert.Equal("50", ui.Form.txtProp1.Text);

				ui.Form.txtProp1.Text = "80";
				ui.Form.txtProp4.Text = "90";
				Assert.Equal(80, column.Width);
				Assert.Equal(90, column.Angle);

				// Text that is not a number puts the old value back.
				ui.Form.txtProp2.Text = "deep";
				Assert.Equal("50", ui.Form.txtProp2.Text);

				// turned back to 0 degrees, 80 wide would still fit, 120 wide would cross the wall
				ui.Form.txtProp4.Text = "0";
				// At 0 degrees, 120 wide reaches x 220, past the wall at 200, so the width and its
				// text stay 80.
				ui.Form.txtProp1.Text = "120";
				Assert.Equal(80, column.Width);
				Assert.Equal("80", ui.Form.txtProp1.Text);
			}
		}

		[Fact]
		public void LinesAreEqualByTheirEndsAndNotEqualToNull()
		{
			// Lines with the same ends in reverse order are equal, and comparing with null gives
			// false instead of throwing.
			Line line = new Line(new PointF(0, 0), new PointF(10, 5));
			Assert.True(line == new Line(new PointF(10, 5), new PointF(0, 0)));
			Assert.False(line == null);
			Assert.True((Line)null == null);
		}

		[Fact]
		public void PlanIsResizedByItsHandles()
		{
			using (Ui ui = new Ui())
			{
				Panel panel = ui.Get<Panel>("pnlRoomPlan");
				PictureBox plan = ui.Plan;
				Size size = plan.Size;
				// Pressed 2 px right of the plan's right edge, the right handle changes only the
				// width, by the 100 px moved.
				ui.Call("pnlRoomPlan_MouseDown", panel, Ui.Mouse(plan.Right + 2, plan.Top + plan.Height / 2));
				ui.Call("pnlRoomPlan_MouseMove", panel, Ui.Mouse(plan.Right + 100, plan.Top + 10));
				ui.Call("pnlRoomPlan_MouseUp", panel, Ui.Mouse(plan.Right + 100, plan.Top + 10));
				Assert.Equal(new Size(size.Width + 100, size.Height), plan.Size);

				// The bottom handle ignores x and takes 50 off the height.
				ui.Call("pnlRoomPlan_MouseDown", panel, Ui.Mouse(plan.Left + plan.Width / 2, plan.Bottom + 2));
				ui.Call("pnlRoomPlan_MouseMove", panel, Ui.Mouse(10, plan.Bottom - 50));
				ui.Call("pnlRoomPlan_MouseUp", panel, Ui.Mouse(10, plan.Bottom - 50));
				Assert.Equal(new Size(size.Width + 100, size.Height - 50), plan.Size);

				// The corner handle changes both, by 20 and 30, for +120 and -20 in all.
				ui.Call("pnlRoomPlan_MouseDown", panel, Ui.Mouse(plan.Right + 2, plan.Bottom + 2));
				ui.Call("pnlRoomPlan_MouseMove", panel, Ui.Mouse(plan.Right + 20, plan.Bottom + 30));
				ui.Call("pnlRoomPlan_MouseUp", panel, Ui.Mouse(plan.Right + 20, plan.Bottom + 30));
				Assert.Equal(new Size(size.Width + 120, size.Height - 20), plan.Size);

				// moving without a handle held changes nothing
				ui.Call("pnlRoomPlan_MouseMove", panel, Ui.Mouse(plan.Right + 50, plan.Bottom + 50));
				Assert.Equal(new Size(size.Width + 120, size.Height - 20), plan.Size);
			}
		}

		[Fact]
		public void CursorPositionShowsInTheStatusBar()
		{
			using (Ui ui = new Ui())
			{
				// Plan pixels are shown as centimetres, one for one.
				ui.Call("picRoomPlan_MouseMove", ui.Plan, Ui.Mouse(123, 45));
				Assert.Equal("X:123cm Y:45cm", ui.Get<StatusBar>("sbarInfoPanels").Panels[0].Text);
			}
		}
	}
}
