using System.ComponentModel;
using System.Windows.Forms;

namespace NtripCaster
{
	/// <summary>
	/// Summary description for SplashScreen.
	/// </summary>
	public partial class SplashScreen : System.Windows.Forms.Form
	{
		/// <summary>
		/// Runs only the designer setup; the form shows a borderless picture with no control box
		/// and no taskbar entry.
		/// </summary>
		public SplashScreen()
		{
			//
			// Required for Windows Form Designer support
			//
            InitializeComponent();
		}
	}
}
