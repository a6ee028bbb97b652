using System;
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
			RoomItem.parent = Form = new frmRoomDesigner();
			Form.Show();
			Application.DoEvents();
		}

		public void Dispose()
		{
			Form.Dispose();
		}

		public object Call(string handler, params object[] args)
		{
			return Call(Form, handler, args);
		}

		public static object Call(object target, string handler, params object[] args)
		{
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
