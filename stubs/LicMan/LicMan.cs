// Stand-in for the licence manager that FConfig's Activate button starts (LicMan.exe beside the
// program). It activates nothing and writes no key: it says that activation is refused, and
// closes.
using System;
using System.Windows.Forms;

namespace LicMan
{
	static class LicMan
	{
		[STAThread]
		static void Main()
		{
			MessageBox.Show("Activation is refused: this licence manager activates nothing.", "License manager");
		}
	}
}
