// Stand-in for the licence library's ActivationInfo control (namespace mcl1) on FConfig's About
// tab. It activates nothing and reads no key: it always shows the application as not activated.
using System.Windows.Forms;

namespace mcl1
{
	public class ActivationInfo : UserControl
	{
		private readonly Label label = new Label();
		private string appId = "";

		public ActivationInfo()
		{
			label.Dock = DockStyle.Fill;
			Controls.Add(label);
			ShowState();
		}

		public string AppId
		{
			get { return appId; }
			set
			{
				appId = value ?? "";
				ShowState();
			}
		}

		private void ShowState()
		{
			label.Text = "Application ID: " + appId + "\r\nNot activated.";
		}
	}
}
