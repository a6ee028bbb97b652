/*
 * Drives the main window to check that Design places the listed furniture inside a drawn room and
 * steps through the arrangements it made, that its errors reach the user, and that patterns learnt
 * from a plan feed later designs. Messages are checked by comparing Ui.Said with the expected text
 * after answering OK. LearntPatternIsUsedByDesign needs two windows in turn: the first writes the
 * user pattern file and the second designs from it.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using RoomAndRoomItems;
using Xunit;

namespace RoomDesigner.Tests
{
	public class DesignerTests : IDisposable
	{
		/// <summary>
		/// Lies beside the application, where Learn Pattern writes;
		/// LearnPatternRefusesPlansWithoutAPattern expects the reset text to be found unchanged
		/// when nothing was learnt.
		/// </summary>
		static string userPatterns = Path.Combine(Application.StartupPath, "UserPatterns.txt");

		/// <summary>
		/// xUnit makes a fresh instance for every test and disposes it afterwards, so the reset
		/// here and in Dispose keeps patterns learnt in one test out of the next.
		/// </summary>
		public DesignerTests()
		{
			File.WriteAllText(userPatterns, "0\r\n");
		}

		public void Dispose()
		{
			File.WriteAllText(userPatterns, "0\r\n");
		}

		// four walls meeting at their corners round (20, 20) - (20 + width, 20 + depth)
		static void DrawRoom(Ui ui, int width, int depth)
		{
			// Each drag starts where the last ended and the last closes at the start; for 380 by
			// 360 the corners are (20, 20), (400, 20), (400, 380) and (20, 380).
			ui.Tool("tbarWall");
			ui.Drag(20, 20, 20 + width, 20);
			ui.Drag(20 + width, 20, 20 + width, 20 + depth);
			ui.Drag(20 + width, 20 + depth, 20, 20 + depth);
			ui.Drag(20, 20 + depth, 20, 20);
		}

		/// <summary>
		/// Every furniture item must be on the plan and every one of its points inside the room
		/// box, edges included, so for 380 by 360 each x lies in 20..400 and each y in 20..380.
		/// </summary>
		static void AssertInside(Ui ui, int width, int depth)
		{
			foreach (RoomItem item in ui.Furniture)
			{
				Assert.True(item.Draw);
				foreach (Point p in item.Points)
					Assert.True(p.X >= 20 && p.X <= 20 + width && p.Y >= 20 && p.Y <= 20 + depth, item + " is outside");
			}
		}

		[Fact]
		public void DesignArrangesAndStepsThroughArrangements()
		{
			using (Ui ui = new Ui())
			{
				DrawRoom(ui, 380, 360);
				FurnitureTests.AddFurniture(ui, "Double Bed", "Bedstand", "Bedstand");
				ui.Menu("mnuDesign");
				// The title carries the shown arrangement and the count; a double bed with two
				// bedstands in this room gives four.
				Assert.Equal("Room Designer - Arrangement 1/4", ui.Form.Text);
				Assert.Equal("Done.", ui.Get<StatusBar>("sbarInfoPanels").Panels[0].Text);
				AssertInside(ui, 380, 360);
				// Every entry of the furniture list is marked as placed.
				foreach (TreeNode node in ui.Form.treeSelected.Nodes)
					Assert.Equal(Color.LimeGreen, node.BackColor);
				// At the first of four only Next is enabled.
				MenuItem next = ui.Get<MenuItem>("mnuNextArrangement"), previous = ui.Get<MenuItem>("mnuPreviousArrangement");
				Assert.True(next.Enabled);
				Assert.False(previous.Enabled);

				// Kept to check below that stepping forward moves the bed and stepping back gives
				// the very same points again.
				Point[] first = ((RoomItem)ui.Furniture[0]).Points;
				for (int i = 2; i <= 4; i++)
				{
					ui.Menu("mnuNextArrangement");
					Assert.Equal("Room Designer - Arrangement " + i + "/4", ui.Form.Text);
					AssertInside(ui, 380, 360);
				}
				Assert.NotEqual(first, ((RoomItem)ui.Furniture[0]).Points);
				// At the last arrangement the two menu states are reversed.
				Assert.False(next.Enabled);
				Assert.True(previous.Enabled);

				// Three steps back from 4 reach 1.
				for (int i = 3; i >= 1; i--)
					ui.Menu("mnuPreviousArrangement");
				Assert.Equal("Room Designer - Arrangement 1/4", ui.Form.Text);
				Assert.Equal(first, ((RoomItem)ui.Furniture[0]).Points);
				Assert.False(previous.Enabled);
				Assert.True(next.Enabled);
			}
		}

		[Fact]
		public void DesignErrorsAreShown()
		{
			using (Ui ui = new Ui())
			{
				// Top, right and bottom walls leave the left side open, so Design refuses the
				// room.
				ui.Tool("tbarWall");
				ui.Drag(20, 20, 300, 20);
				ui.Drag(300, 20, 300, 300);
				ui.Drag(300, 300, 20, 300);
				FurnitureTests.AddFurniture(ui, "Desk", "Chair");
				Ui.Answer("OK");
				ui.Menu("mnuDesign");
				Assert.Equal(new object[] { "Room Plan is incomplete." }, Ui.Said.ToArray());

				// Closing the left side completes the room; the desk dropped at x 350 then lies
				// past the right wall at x 300.
				ui.Drag(20, 300, 20, 20);
				FurnitureTests.Place(ui, 0, 350, 100);
				Ui.Answer("OK");
				ui.Menu("mnuDesign");
				Assert.Equal(new object[] { "Some items are placed outside room boundaries." }, Ui.Said.ToArray());

				// The desk is selected in the list and taken off the plan, a sofa is added and the
				// default patterns are turned off (the menu starts checked), so Design has only
				// the user file, reset by the constructor, to work from.
				TreeNode desk = ui.Form.treeSelected.Nodes[0];
				ui.Call("treeSelected_MouseDown", ui.Form.treeSelected, Ui.Mouse(desk.Bounds.X + 5, desk.Bounds.Y + 5));
				ui.Menu("mItemFurnitureDropDownRemove");
				FurnitureTests.AddFurniture(ui, "Sofa");
				ui.Menu("mnuUseDefaultPatterns");
				Assert.False(ui.Get<MenuItem>("mnuUseDefaultPatterns").Checked);
				Ui.Answer("OK");
				ui.Menu("mnuDesign");
				Assert.Equal(new object[] { "No arrangements could be made." }, Ui.Said.ToArray());
				// With nothing made, the title gets no arrangement part.
				Assert.Equal("Room Designer", ui.Form.Text);

				// with the default patterns the desk and chair find their place, the sofa none
				ui.Menu("mnuUseDefaultPatterns");
				ui.Menu("mnuDesign");
				Assert.StartsWith("Room Designer - Arrangement 1/", ui.Form.Text);
				// The sofa is the third piece, as the desk taken off the plan stays in the list.
				Assert.False(((RoomItem)ui.Furniture[2]).Draw);
			}
		}

		[Fact]
		public void LearntPatternIsUsedByDesign()
		{
			using (Ui ui = new Ui())
			{
				// a wall, and a table with a chair on either side below it
				ui.Tool("tbarWall");
				ui.Drag(20, 20, 400, 20);
				FurnitureTests.AddFurniture(ui, "Chair", "Rectangular Table", "Chair");
				// All three sit at y 21, one pixel below the wall, the chairs at x 100 and 300 and
				// the table at 150 between them.
				FurnitureTests.Place(ui, 0, 100, 21);
				FurnitureTests.Place(ui, 1, 150, 21);
				FurnitureTests.Place(ui, 2, 300, 21);
				ui.Menu("mnuLearnPattern");
				// The learnt pattern names the table's class.
				Assert.Contains("RoomAndRoomItems.RectangularTable", File.ReadAllText(userPatterns));
			}
			// A second window reads the file written by the first.
			using (Ui ui = new Ui())
			{
				DrawRoom(ui, 400, 300);
				FurnitureTests.AddFurniture(ui, "Rectangular Table", "Chair", "Chair");
				// With the defaults off, the learnt pattern is what Design has to use.
				ui.Menu("mnuUseDefaultPatterns");
				ui.Menu("mnuDesign");
				Assert.StartsWith("Room Designer - Arrangement 1/", ui.Form.Text);
				AssertInside(ui, 400, 300);
			}
		}

		[Fact]
		public void LearnPatternRefusesPlansWithoutAPattern()
		{
			using (Ui ui = new Ui())
			{
				ui.Tool("tbarWall");
				ui.Drag(20, 20, 400, 20);
				FurnitureTests.AddFurniture(ui, "Bedstand", "Bedstand");
				// Both bedstands are still off the plan here, so there is nothing to learn from;
				// OK dismisses the message.
				Ui.Answer("OK");
				ui.Menu("mnuLearnPattern");
				Assert.Equal(new object[] { "No furniture is placed on the plan." }, Ui.Said.ToArray());

				// a wall between the pieces
				FurnitureTests.Place(ui, 0, 100, 100);
				FurnitureTests.Place(ui, 1, 200, 100);
				ui.Tool("tbarWall");
				// The wall at x 170 stands between the bedstands at x 100 and 200.
				ui.Drag(170, 50, 170, 200);
				Ui.Answer("OK");
				ui.Menu("mnuLearnPattern");
				Assert.Equal(new object[] { "Incorrect boundary in pattern." }, Ui.Said.ToArray());
				// A refused pattern leaves the user file as reset.
				Assert.Equal("0\r\n", File.ReadAllText(userPatterns));
			}
		}

		[Fact]
		public void PatternIsAppliedAsOftenAsTheItemsAllow()
		{
			using (Ui ui = new Ui())
			{
				DrawRoom(ui, 500, 400);
				// Enough for two beds with two bedstands each; all six pieces must end up placed
				// inside 500 by 400.
				FurnitureTests.AddFurniture(ui, "Double Bed", "Double Bed", "Bedstand", "Bedstand", "Bedstand", "Bedstand");
				ui.Menu("mnuDesign");
				Assert.StartsWith("Room Designer - Arrangement 1/", ui.Form.Text);
				AssertInside(ui, 500, 400);
			}
		}
	}
}
