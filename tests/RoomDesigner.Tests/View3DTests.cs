using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using AnalyticGeo;
using CsGL.OpenGL;
using openGLDrawing;
using RoomAndRoomItems;
using Xunit;

namespace RoomDesigner.Tests
{
	public class View3DTests
	{
		// a room round the point (222, 197) where the walk starts, with a door, a window, a column and furniture
		static void DrawRoom(Ui ui)
		{
			ui.Tool("tbarWall");
			// The wall is left open from 40 to 100 for the door drawn next.
			ui.Drag(20, 20, 40, 20);
			ui.Menu("mItemDoor1Wing");
			ui.Drag(40, 20, 100, 20);
			ui.Tool("tbarWall");
			ui.Drag(100, 20, 420, 20);
			ui.Drag(420, 20, 420, 380);
			ui.Drag(420, 380, 20, 380);
			ui.Drag(20, 380, 20, 20);
			ui.Menu("mItemWindow2Wing");
			ui.Drag(320, 20, 400, 20);
			ui.Menu("mItemColumnRound");
			ui.Drag(60, 150, 100, 190);
			// stairs lower than one step
			ui.Menu("mItemStairsRect");
			ui.Drag(360, 310, 410, 360);
			// The stairs are made 10 high through the properties box.
			ui.Form.txtProp3.Text = "10";
			FurnitureTests.AddFurniture(ui, "Coffee Table", "Double Bed", "Wardrobe", "Round Table", "Chair");
			FurnitureTests.Place(ui, 0, 30, 220);
			FurnitureTests.Place(ui, 1, 260, 100);
			FurnitureTests.Place(ui, 2, 30, 310);
			FurnitureTests.Place(ui, 3, 160, 260);
			FurnitureTests.Place(ui, 4, 110, 200);
		}

		// opens the 3D view as its menu item does, and runs these steps in it while it is drawn
		static void View3D(Ui ui, Action<GLCanvas> steps)
		{
			Timer timer = new Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				// Disposed first, so the steps run only once.
				timer.Dispose();
				steps(ui.Form.glc);
			};
			timer.Start();
			ui.Menu("mnuView3D");
		}

		/// <summary>
		/// The test needs the system OpenGL library under this name.
		/// </summary>
		[DllImport("libGL.so.1")]
		static extern void glGetFloatv(uint name, float[] values);

		static void Key(GLCanvas canvas, Keys key)
		{
			// These three keys go through the key-down handler, the arrows through
			// ProcessDialogKey.
			if (key == Keys.Escape || key == Keys.PageUp || key == Keys.PageDown)
				Ui.Call(canvas.view, "View_OnKeyDown", canvas.view, new KeyEventArgs(key));
			else
				Ui.Call(canvas.view, "ProcessDialogKey", key);
		}

		[Fact]
		public void ViewOpensWalksAndClosesOnEscape()
		{
			using (Ui ui = new Ui())
			{
				DrawRoom(ui);
				for (int open = 0; open < 2; open++)
				{
					View3D(ui, delegate(GLCanvas canvas)
					{
						Assert.True(canvas.Visible);
						Assert.StartsWith("Your room in 3D : ", canvas.Text);
						Assert.False(canvas.view.finished);
						Assert.NotEqual(0u, canvas.view.texture[18]);

						// the coffee table moves back all that it moved to draw its teapot and cups
						OpenGL.glLoadIdentity();
						((RoomItem)ui.Furniture[0]).Draw3D();
						float[] matrix = new float[16];
						glGetFloatv(0x0BA6, matrix);	// GL_MODELVIEW_MATRIX
						// Element 13 of the column-major matrix is the y translation, which must
						// be back at 0.
						Assert.Equal(0f, matrix[13], 4);

						// ahead lies the wall at 177 cm, which is kept 40 cm away
						for (int i = 0; i < 20; i++)
							Key(canvas, Keys.Up);
						float z = Ui.Get<float>(canvas.view, "zpos");
						// zpos is in scene units of 200 cm from y 197; z = -0.6 gives 197 - 120 =
						// 77 cm.
						Assert.InRange(200 * z + 197, 60f, 100f);

						Key(canvas, Keys.Left);
						Key(canvas, Keys.Down);
						Key(canvas, Keys.PageUp);
						// One Left turns the heading by 5, Down moves back and so raises zpos, and
						// PageUp sets lookupdown to -1.
						Assert.Equal(5f, Ui.Get<float>(canvas.view, "heading"));
						Assert.True(Ui.Get<float>(canvas.view, "zpos") > z);
						Assert.Equal(-1f, Ui.Get<float>(canvas.view, "lookupdown"));
						Key(canvas, Keys.Escape);
					});
					Assert.True(ui.Form.glc.IsDisposed);
				}

				// the designer goes on working
				ui.Tool("tbarWall");
				ui.Drag(300, 340, 350, 340);
				// Five walls, door, window, column and stairs make 9; the new wall makes 10.
				Assert.Equal(10, ui.Blocks.Count);
			}
		}

		[Fact]
		public void CollisionIsWithDrawnItemsOnly()
		{
			using (Ui ui = new Ui())
			{
				ui.Tool("tbarWall");
				ui.Drag(20, 20, 420, 20);
				FurnitureTests.AddFurniture(ui, "Desk", "Chair");
				FurnitureTests.Place(ui, 0, 100, 200);
				Vector3D start = new Vector3D(), step = new Vector3D();
				// scene units are 200 cm from the point (222, 197)
				start.Z = -0.6f;
				step.Z = -0.2f;
				Assert.True(ui.Room.TestCollision(start, step));
				step.Z = 0.2f;
				Assert.False(ui.Room.TestCollision(start, step));

				// This starts at (122, 197) and steps 20 cm each way, to (102, 217).
				start.X = -0.5f;
				start.Z = 0f;
				step.X = -0.1f;
				step.Z = 0.1f;
				// the desk is at (100, 200) - (180, 250); the chair, not on the plan, is passed through
				Assert.True(ui.Room.TestCollision(start, step));
				// x 0.7 is at 362 cm, clear of the desk.
				start.X = 0.7f;
				Assert.False(ui.Room.TestCollision(start, step));
			}
		}
	}
}
