// Stand-in for Internet Explorer's ActiveX browser control (AxSHDocVw): it loads and parses the page and renders nothing.
namespace AxSHDocVw
{
	using System.ComponentModel;
	using System.Net;
	using System.Windows.Forms;

	public class DWebBrowserEvents2_DocumentCompleteEvent
	{
	}

	public delegate void DWebBrowserEvents2_DocumentCompleteEventHandler(object sender, DWebBrowserEvents2_DocumentCompleteEvent e);

	public class AxWebBrowser : Control, ISupportInitialize
	{
		private ContainerControl containingControl;
		private AxHost.State ocxState;
		private object document;

		public event DWebBrowserEvents2_DocumentCompleteEventHandler DocumentComplete;

		public ContainerControl ContainingControl
		{
			get { return this.containingControl; }
			set { this.containingControl = value; }
		}

		public AxHost.State OcxState
		{
			get { return this.ocxState; }
			set { this.ocxState = value; }
		}

		public object Document
		{
			get { return this.document; }
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		/// <summary>
		/// Downloads, parses and raises DocumentComplete before returning, whereas Internet
		/// Explorer's control navigates asynchronously and fires the event later from the message
		/// loop.
		/// </summary>
		public void Navigate(string url)
		{
			HtmlAgilityPack.HtmlDocument page = new HtmlAgilityPack.HtmlDocument();
			page.LoadHtml(new WebClient().DownloadString(url));
			this.document = new mshtml.HTMLDocumentClass(page);
			if (this.DocumentComplete != null)
				this.DocumentComplete(this, new DWebBrowserEvents2_DocumentCompleteEvent());
		}
	}
}
