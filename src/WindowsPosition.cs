#region Using
using System.Drawing;
using System.Windows.Forms;
#endregion

namespace eDocPluginPdfSecurity
{
	#region WindowsPosition
	/// <summary>
	/// Keeps a form's position and size between runs, under a name of its own.
	/// </summary>
	public static class WindowsPosition
	{
		#region LoadPosition
		/// <summary>
		/// Puts the form back where it was saved and hands back the saved size. Where nothing is
		/// saved, the position and the given size stay as they are.
		/// </summary>
		/// <param name="key">The registry key, regPath\argPrinterAlt\Coords: the key that
		/// MyUtils.GetRegCoords reads.</param>
		/// <param name="name">The name the values are kept under.</param>
		/// <param name="form">The form.</param>
		/// <param name="width">The width.</param>
		/// <param name="height">The height.</param>
		public static void LoadPosition(string key, string name, Form form, ref int width, ref int height)
		{
			// The size is saved with the position, so a saved size tells that both are there.
			int savedWidth = 0;
			int savedHeight = 0;
			MyUtils.GetRegCoords(name + "-size", ref savedWidth, ref savedHeight);
			if (savedWidth <= 0 || savedHeight <= 0)
				return;
			int left = form.Left;
			int top = form.Top;
			MyUtils.GetRegCoords(name, ref left, ref top);
			form.StartPosition = FormStartPosition.Manual;
			form.Location = new Point(left, top);
			width = savedWidth;
			height = savedHeight;
		}

		/// <summary>
		/// Puts the form back where it was saved.
		/// </summary>
		public static void LoadPosition(string key, string name, Form form, int width, int height)
		{
			LoadPosition(key, name, form, ref width, ref height);
		}
		#endregion // LoadPosition

		#region SavePosition
		/// <summary>
		/// Saves the form's position and size.
		/// </summary>
		/// <param name="key">The registry key, regPath\argPrinterAlt\Coords: the key that
		/// MyUtils.SaveRegCoords writes.</param>
		/// <param name="name">The name the values are kept under.</param>
		/// <param name="form">The form.</param>
		public static void SavePosition(string key, string name, Form form)
		{
			MyUtils.SaveRegCoords(name, form.Left, form.Top);
			MyUtils.SaveRegCoords(name + "-size", form.Width, form.Height);
		}
		#endregion // SavePosition
	}
	#endregion // WindowsPosition
}
