#region Using Directives

using System;
using System.Windows.Forms;

#endregion

namespace UT99RegFix
{
	/// <summary>
	/// Starts the program with its main window.
	/// </summary>
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.Run(new frmMain());
		}
	}
}
