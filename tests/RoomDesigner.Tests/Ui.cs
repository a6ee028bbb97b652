using System;
using System.Collections;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using RoomAndRoomItems;
using RoomDesigner;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RoomDesigner.Tests
{
	// Opens the main window as frmRoomDesigner.Main does and reaches its private handlers and fields.
	public class Ui : IDisposable
	{
		public frmRoomDesigner Form;

		public Ui()
		{
			// Items reach the form through this static field, so each new window replaces the
			// last. Together with the static Said, this is why tests run one at a time.
			RoomItem.parent = Form = new frmRoomDesigner();
			Form.Show();
			// Lets the window just shown handle its pending messages before the test starts.
			Application.DoEvents();
		}

		public void Dispose()
		{
			// The 3D canvas exists only if the view was opened.
			if (Form.glc != null)
				Form.glc.Dispose();
			Form.Dispose();
		}

		public Room Room
		{
			get { return Form.Room; }
		}

		public ArrayList Blocks
		{
			get { return Get<ArrayList>(Form.Room, "buildingBlocks"); }
		}

		public ArrayList Furniture
		{
			get { return Get<ArrayList>(Form.Room, "furniture"); }
		}

		public PictureBox Plan
		{
			get { return Get<PictureBox>("picRoomPlan"); }
		}

		// a click on a toolbar button, named by its field
		public void Tool(string button)
		{
			Call("tbarButtons_ButtonClick", Get<ToolBar>("tbarButtons"), new ToolBarButtonClickEventArgs(Get<ToolBarButton>(button)));
		}

		// a click on a menu item, named by its field, as its Click handler gets it
		public void Menu(string item)
		{
			Call(item + "_Click", Get<MenuItem>(item), EventArgs.Empty);
		}

		public static MouseEventArgs Mouse(int x, int y)
		{
			return new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
		}

		// press on the plan, move, release
		public void Drag(int x1, int y1, int x2, int y2)
		{
			Call("picRoomPlan_MouseDown", Plan, Mouse(x1, y1));
			// A move to the midpoint comes first, so the handlers see motion before the end point.
			Call("picRoomPlan_MouseMove", Plan, Mouse((x1 + x2) / 2, (y1 + y2) / 2));
			Call("picRoomPlan_MouseMove", Plan, Mouse(x2, y2));
			Call("picRoomPlan_MouseUp", Plan, Mouse(x2, y2));
		}

		public Bitmap PlanBitmap()
		{
			Bitmap bmp = new Bitmap(Plan.Width, Plan.Height);
			using (Graphics g = Graphics.FromImage(bmp))
			{
				// White first, so any non-white pixel was drawn by the room.
				g.Clear(Color.White);
				Room.Draw2D(g);
			}
			return bmp;
		}

		// Answers, one after another, the modal dialogs that the next call opens: each step is a button's text,
		// after what is to be done in the dialog first, if anything, and followed by a file name or a colour
		// where the dialog asks for one.
		// The message boxes' texts are kept in Said.
		public static ArrayList Said = new ArrayList();

		public static void Answer(params object[] steps)
		{
			Said.Clear();
			Queue answers = new Queue(steps);
			Form answered = null;
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				// The timer ticks on the UI thread while the modal dialog runs its own loop; the
				// last open form is the dialog on top.
				Form dialog = Application.OpenForms[Application.OpenForms.Count - 1];
				// Skips non-modal forms and a dialog already answered, so a dialog still open on
				// the next tick is not answered twice.
				if (!dialog.Modal || dialog == answered)
					return;
				answered = dialog;
				if (answers.Peek() is Action<Form>)
					((Action<Form>)answers.Dequeue())(dialog);
				string button = (string)answers.Dequeue();
				if (answers.Count > 0 && answers.Peek() is Color)
					((ColorDialog)Get<CommonDialog>(dialog, "owner")).Color = (Color)answers.Dequeue();
				foreach (Control c in dialog.Controls)
				{
					ComboBox fileName = c as ComboBox;
					// The file name box is a plain drop-down ComboBox; the exact type check leaves
					// out subclasses.
					if (fileName != null && c.GetType() == typeof(ComboBox) && fileName.DropDownStyle == ComboBoxStyle.DropDown)
						fileName.Text = (string)answers.Dequeue();
				}
				if (dialog.GetType().Name == "MessageBoxForm")
					Said.Add(Get<string>(dialog, "msgbox_text"));
				foreach (Control c in dialog.Controls)
					if (c is Button && c.Text == button)
						((Button)c).PerformClick();
				// The timer keeps running until every step has been used.
				if (answers.Count == 0)
					timer.Dispose();
			};
			timer.Start();
		}

		public object Call(string handler, params object[] args)
		{
			return Call(Form, handler, args);
		}

		public static object Call(object target, string handler, params object[] args)
		{
			// Reaches private handlers; the name must match exactly.
			return target.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
		}

		public T Get<T>(string field)
		{
			return Get<T>(Form, field);
		}

		public static T Get<T>(object target, string field)
		{
			return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
		}
	}
}
