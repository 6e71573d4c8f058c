using System;
using System.Windows.Forms;

namespace WebPlugin
{
	/// <summary>
	/// Shows the page at the given address in a WebBrowser that fills the form
	/// </summary>
	public class BrowseForm:Form
	{
		private WebBrowser myWebBrowser = new WebBrowser();

		public BrowseForm(Uri _url)
		{
			myWebBrowser.Dock = DockStyle.Fill;
			Controls.Add(myWebBrowser);
			myWebBrowser.Url = _url;
		}
	}
}
