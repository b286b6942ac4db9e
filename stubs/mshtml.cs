// Stand-in for Internet Explorer's DOM (mshtml): the members frmMain reads, over a page parsed by HtmlAgilityPack.
namespace mshtml
{
	using System.Collections;
	using HtmlAgilityPack;

	public interface IHTMLDocument2
	{
		IHTMLElementCollection forms { get; }
	}

	public interface IHTMLElementCollection
	{
		object item(object name, object index);
	}

	public interface IHTMLDOMNode
	{
		object childNodes { get; }
		bool hasChildNodes();
	}

	public interface IHTMLDOMChildrenCollection : IEnumerable
	{
	}

	public interface IHTMLElement
	{
		string id { get; }
	}

	public interface HTMLFormElement
	{
		string name { get; }
	}

	public interface HTMLInputElement
	{
		string type { get; }
	}

	public interface HTMLAnchorElement
	{
	}

	public interface HTMLTable
	{
	}

	public class HTMLDocumentClass : IHTMLDocument2
	{
		private HtmlDocument document;

		public HTMLDocumentClass(HtmlDocument document)
		{
			this.document = document;
		}

		public IHTMLElementCollection forms
		{
			// Builds a new snapshot on every read, whereas mshtml's forms collection is live.
			get { return new HTMLElementCollection(this.document.DocumentNode.Descendants("form")); }
		}
	}

	public class HTMLElementCollection : IHTMLElementCollection, IHTMLDOMChildrenCollection
	{
		private ArrayList nodes = new ArrayList();

		public HTMLElementCollection(IEnumerable nodes)
		{
			foreach (HtmlNode node in nodes)
				this.nodes.Add(HTMLDOMNode.Create(node));
		}

		public object item(object name, object index)
		{
			// Only a numeric name is read here and index is ignored, so a string name throws
			// InvalidCastException; mshtml instead looks elements up by name or id.
			int i = (int)name;
			return i < this.nodes.Count ? this.nodes[i] : null;
		}

		public IEnumerator GetEnumerator()
		{
			return this.nodes.GetEnumerator();
		}
	}

	public class HTMLDOMNode : IHTMLDOMNode
	{
		protected HtmlNode node;

		public HTMLDOMNode(HtmlNode node)
		{
			this.node = node;
		}

		public static HTMLDOMNode Create(HtmlNode node)
		{
			if (node.NodeType != HtmlNodeType.Element)
				return new HTMLDOMNode(node);

			switch (node.Name)
			{
				case "form":
					return new HTMLFormElementClass(node);
				case "select":
					return new HTMLSelectElementClass(node);
				case "input":
					return new HTMLInputElementClass(node);
				case "a":
					return new HTMLAnchorElementClass(node);
				case "table":
					return new HTMLTableClass(node);
				default:
					return new HTMLGenericElementClass(node);
			}
		}

		public object childNodes
		{
			get { return new HTMLElementCollection(this.node.ChildNodes); }
		}

		public bool hasChildNodes()
		{
			return this.node.HasChildNodes;
		}
	}

	public class HTMLGenericElementClass : HTMLDOMNode, IHTMLElement
	{
		public HTMLGenericElementClass(HtmlNode node) : base(node)
		{
		}

		public string id
		{
			get { return this.node.GetAttributeValue("id", null); }
		}
	}

	public class HTMLFormElementClass : HTMLGenericElementClass, HTMLFormElement
	{
		public HTMLFormElementClass(HtmlNode node) : base(node)
		{
		}

		public string name
		{
			get { return this.node.GetAttributeValue("name", null); }
		}
	}

	public class HTMLSelectElementClass : HTMLGenericElementClass
	{
		public HTMLSelectElementClass(HtmlNode node) : base(node)
		{
		}
	}

	public class HTMLInputElementClass : HTMLGenericElementClass, HTMLInputElement
	{
		public HTMLInputElementClass(HtmlNode node) : base(node)
		{
		}

		public string type
		{
			get { return this.node.GetAttributeValue("type", "text"); }
		}
	}

	public class HTMLAnchorElementClass : HTMLGenericElementClass, HTMLAnchorElement
	{
		public HTMLAnchorElementClass(HtmlNode node) : base(node)
		{
		}
	}

	public class HTMLTableClass : HTMLGenericElementClass, HTMLTable
	{
		public HTMLTableClass(HtmlNode node) : base(node)
		{
		}
	}
}
