/*
 * Drives frmMain through its WinForms controls, looked up by name, against a local HTML fixture
 * loaded through the browser stub, and checks the DOM tree and the tester code it generates. SetUp
 * shows a fresh form for every test and TearDown disposes it, so no test sees another's tree,
 * selection or output. LoadPage must run before Select or any tree access, because the helpers
 * index Tree.Nodes[0], which exists only after a page with a form has loaded. Declaration and
 * Assignment read the two output boxes that every code-generation test compares.
 */
namespace NUnitAspTool.Tests
{
	using System;
	using System.IO;
	using System.Reflection;
	using System.Windows.Forms;
	using NUnit.Framework;

	/// <summary>
	/// The Clipboard calls in ClickingDragThisCopiesItsBox require a single-threaded apartment and
	/// throw ThreadStateException without one.
	/// </summary>
	[TestFixture, Apartment(System.Threading.ApartmentState.STA)]
	public class frmMainTests
	{
		private frmMain form;

		[SetUp]
		public void Start()
		{
			this.form = new frmMain();
			// Showing the form creates the control handles, and TreeView raises its selection
			// events only once its handle exists.
			this.form.Show();
		}

		[TearDown]
		public void Close()
		{
			this.form.Dispose();
		}

		private Control Find(string name)
		{
			// The recursive search also reaches controls nested in tab pages; an unknown name
			// gives an empty array, so [0] throws IndexOutOfRangeException.
			return this.form.Controls.Find(name, true)[0];
		}

		private TreeView Tree
		{
			get { return (TreeView)this.Find("tvElements"); }
		}

		private string Declaration
		{
			get { return this.Find("txtOutput1").Text; }
		}

		private string Assignment
		{
			get { return this.Find("txtOutput2").Text; }
		}

		private TreeNode LoadPage()
		{
			// The fixture is resolved against the test output directory and turned into a file
			// URI, which the browser stub downloads with WebClient.
			string page = Path.Combine(TestContext.CurrentContext.TestDirectory, "data/WebForm1.html");
			this.Find("txtUrl").Text = new Uri(page).AbsoluteUri;
			((Button)this.Find("btnLoadUrl")).PerformClick();
			// Throws ArgumentOutOfRangeException if the page produced no form node.
			return this.Tree.Nodes[0];
		}

		private void Select(string id)
		{
			// The search starts below the form root, so the root itself never matches; an unknown
			// id sets SelectedNode to null.
			this.Tree.SelectedNode = this.FindByText(this.Tree.Nodes[0], id);
		}

		private TreeNode FindByText(TreeNode parent, string text)
		{
			// Depth-first and pre-order, so the first match in tree order wins.
			foreach (TreeNode node in parent.Nodes)
			{
				if (node.Text == text)
					return node;
				TreeNode found = this.FindByText(node, text);
				if (found != null)
					return found;
			}
			return null;
		}

		private string Names(TreeNode parent)
		{
			string names = "";
			foreach (TreeNode node in parent.Nodes)
				names += " " + node.Text + (node.Nodes.Count > 0 ? "(" + this.Names(node) + " )" : "");
			return names;
		}

		[Test]
		public void StartShowsTitleLanguageAndControlTypes()
		{
			StringAssert.StartsWith("NUnitAsp Code Generator v1.0", this.form.Text);
			Assert.AreEqual("C#", this.Find("lstLanguage").Text);
			ComboBox types = (ComboBox)this.Find("lstType");
			Assert.AreEqual(13, types.Items.Count);
			Assert.AreEqual("Button", types.Items[0].ToString());
			Assert.AreEqual("ValidationSummary", types.Items[12].ToString());
			Assert.AreEqual("DOM", this.Find("tabPage2").Text);
			Assert.AreEqual("Browser", this.Find("tabPage1").Text);
		}

		[Test]
		public void LoadListsTheFormsElementsWithAnId()
		{
			TreeNode root = this.LoadPage();

			Assert.AreEqual(1, this.Tree.Nodes.Count);
			Assert.AreEqual("Form1", root.Text);
			// Only elements with an id are listed. UserCtl1, at index 9, nests its own children,
			// whose ids carry its prefix.
			Assert.AreEqual(" txtName txtPlain lstColour optYes btnSave btnGo lnkHelp grdItems lblTotal"
				+ " UserCtl1( UserCtl1_chkAgree UserCtl1_lblTerms )", this.Names(root));
			Assert.IsTrue(root.Nodes[9].IsExpanded);

			// Points the URL at a fixture without a form; the tree must end up empty rather than
			// keep the previous page's nodes.
			this.Find("txtUrl").Text = this.Find("txtUrl").Text.Replace("WebForm1", "NoForm");
			((Button)this.Find("btnLoadUrl")).PerformClick();
			Assert.AreEqual(0, this.Tree.Nodes.Count);
		}

		[Test]
		public void SelectingAnElementGeneratesItsCode()
		{
			this.LoadPage();
			this.Select("txtName");

			Assert.AreEqual("NUnit.Extensions.Asp.AspTester.TextBoxTester txtName;", this.Declaration.Trim());
			Assert.AreEqual("txtName = new NUnit.Extensions.Asp.AspTester.TextBoxTester(\"txtName\", this.CurrentWebForm);",
				this.Assignment.Trim());
			Assert.AreEqual("TextBox", this.Find("lstType").Text);
		}

		[Test]
		public void EachKindOfElementGetsItsTester()
		{
			this.LoadPage();
			string[,] expected = {
				{"lstColour", "DropDownListTester"}, {"optYes", "RadioButtonTester"},
				{"UserCtl1_chkAgree", "CheckBoxTester"}, {"btnSave", "ButtonTester"},
				{"btnGo", "ImageButtonTester"}, {"txtPlain", "TextBoxTester"}, {"lnkHelp", "LinkButtonTester"},
				{"grdItems", "DataGridTester"}, {"lblTotal", "LabelTester"}};

			for (int i = 0; i < expected.GetLength(0); i++)
			{
				this.Select(expected[i, 0]);
				Assert.AreEqual("NUnit.Extensions.Asp.AspTester." + expected[i, 1] + " " + expected[i, 0] + ";",
					this.Declaration.Trim(), expected[i, 0]);
			}
		}

		[Test]
		public void SelectingTheFormWritesNothing()
		{
			// Selecting the form node rather than a control must leave both output boxes empty.
			this.Tree.SelectedNode = this.LoadPage();

			Assert.AreEqual("", this.Declaration);
			Assert.AreEqual("", this.Assignment);
		}

		[Test]
		public void UserControlGetsItsChildrenInIt()
		{
			this.LoadPage();
			this.Select("UserCtl1");

			StringAssert.StartsWith("NUnit.Extensions.Asp.AspTester.UserControlTester UserCtl1;", this.Declaration);
			StringAssert.Contains("NUnit.Extensions.Asp.AspTester.LabelTester UserCtl1_lblTerms;", this.Declaration);
			StringAssert.StartsWith("UserCtl1 = new NUnit.Extensions.Asp.AspTester.UserControlTester(\"UserCtl1\", this.CurrentWebForm);",
				this.Assignment);
			// A user control's child is built with its id minus the "UserCtl1_" prefix and with
			// the user control tester as its container, not the page.
			StringAssert.Contains("UserCtl1_chkAgree = new NUnit.Extensions.Asp.AspTester.CheckBoxTester(\"chkAgree\", UserCtl1);",
				this.Assignment);
			Assert.AreEqual("User Control", this.Find("lstType").Text);
		}

		[Test]
		public void LanguageRewritesTheCode()
		{
			this.LoadPage();
			this.Select("txtName");
			ComboBox language = (ComboBox)this.Find("lstLanguage");

			// Index 1 selects VB.NET syntax. Changing only the language must regenerate both boxes
			// for the current selection, and index 0 must restore C#.
			language.SelectedIndex = 1;
			Assert.AreEqual("Dim txtName As NUnit.Extensions.Asp.AspTester.TextBoxTester", this.Declaration.Trim());
			Assert.AreEqual("txtName = New NUnit.Extensions.Asp.AspTester.TextBoxTester(\"txtName\", Me.CurrentWebForm)",
				this.Assignment.Trim());

			language.SelectedIndex = 0;
			Assert.AreEqual("NUnit.Extensions.Asp.AspTester.TextBoxTester txtName;", this.Declaration.Trim());
		}

		[Test]
		public void ControlTypeRewritesTheSelectedNodesCode()
		{
			ComboBox types = (ComboBox)this.Find("lstType");
			// With no page loaded there is no selected node, so changing the type must write
			// nothing.
			types.SelectedIndex = 5;
			Assert.AreEqual("", this.Declaration);

			this.LoadPage();
			this.Select("UserCtl1");
			// Index 8 is Panel, and choosing it replaces the UserControl tester that was detected
			// for the selected node.
			types.SelectedIndex = 8;

			Assert.AreEqual("NUnit.Extensions.Asp.AspTester.PanelTester UserCtl1;", this.Declaration.Trim());
			Assert.AreEqual("UserCtl1 = new NUnit.Extensions.Asp.AspTester.PanelTester(\"UserCtl1\", this.CurrentWebForm);",
				this.Assignment.Trim());
		}

		[Test]
		public void ClickingDragThisCopiesItsBox()
		{
			this.LoadPage();
			this.Select("txtName");
			// OnClick is protected on Control, so reflection raises the labels' Click event
			// without a real mouse click.
			MethodInfo click = typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance);

			click.Invoke(this.Find("lblDrag1"), new object[] { EventArgs.Empty });
			// lblDrag1 copies the declaration box to the clipboard, and lblDrag2 copies the
			// assignment box.
			Assert.AreEqual(this.Declaration, Clipboard.GetText());

			click.Invoke(this.Find("lblDrag2"), new object[] { EventArgs.Empty });
			Assert.AreEqual(this.Assignment, Clipboard.GetText());
		}
	}
}
