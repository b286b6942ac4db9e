/*
 * Loads a web page in an embedded browser, shows the elements under its first form that have an id
 * as a tree, and turns the selected tree node into NUnitAsp tester declarations and assignments in
 * C# or Visual Basic. Clicking Load attaches a one-shot DocumentComplete handler, and that handler
 * rebuilds the tree. Selecting a node, changing the language or picking a control type each
 * rebuild the shared CodeDom collections declColl and assignColl, then render them into the two
 * output boxes. The collections must be reset before each build, because GenerateStatements
 * renders whatever they hold. The bordered labels copy an output to the clipboard on click and
 * start a drag on mouse down.
 */
namespace NUnitAspTool
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Reflection;
	using System.IO;
	using System.CodeDom;
    using System.CodeDom.Compiler;
	using System.Resources;
	using mshtml;
    using Microsoft.CSharp;
    using NUnit.Extensions.Asp.AspTester;

	public class frmMain : System.Windows.Forms.Form
	{
        /// <summary>
        /// Pairs a tester type with the name shown in lstType; GenerateCode finds the entry to
        /// select by comparing Type, not Name.
        /// </summary>
        private class TypeListItem
        {
            public TypeListItem(Type type, string name)
            {
                this.Type = type;
                this.Name = name;
            }

            public Type Type;
            public string Name;

            /// <summary>
            /// The control type combo box shows this text for each entry.
            /// </summary>
            public override string ToString()
            {
                return this.Name;
            }
        }


		private AxSHDocVw.AxWebBrowser browser;
		private System.Windows.Forms.TextBox txtUrl;
		private System.Windows.Forms.Button btnLoadUrl;
		private System.Windows.Forms.TreeView tvElements;
		private System.Windows.Forms.TextBox txtOutput1;
		private System.ComponentModel.Container components = null;
        private System.Windows.Forms.TextBox txtOutput2;
        private System.Windows.Forms.ComboBox lstLanguage;
        private System.Windows.Forms.Label lblDrag1;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Label lblDrag2;
        private System.Windows.Forms.ComboBox lstType;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;

        /// <summary>
        /// Holds the variable declarations rendered into txtOutput1; it is null until
        /// ResetStatementCollections first runs.
        /// </summary>
        private System.CodeDom.CodeStatementCollection declColl;
        /// <summary>
        /// Holds the constructor assignments rendered into txtOutput2, built through AddAssignment.
        /// </summary>
        private System.CodeDom.CodeStatementCollection assignColl;

		public frmMain()
		{
			//
			// Required for Windows Form Designer support
			//
            InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmMain));
            this.browser = new AxSHDocVw.AxWebBrowser();
            this.txtUrl = new System.Windows.Forms.TextBox();
            this.btnLoadUrl = new System.Windows.Forms.Button();
            this.tvElements = new System.Windows.Forms.TreeView();
            this.txtOutput1 = new System.Windows.Forms.TextBox();
            this.txtOutput2 = new System.Windows.Forms.TextBox();
            this.lstLanguage = new System.Windows.Forms.ComboBox();
            this.lblDrag1 = new System.Windows.Forms.Label();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.lblDrag2 = new System.Windows.Forms.Label();
            this.lstType = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.browser)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.SuspendLayout();
            // 
            // browser
            // 
            this.browser.ContainingControl = this;
            this.browser.Enabled = true;
            this.browser.Location = new System.Drawing.Point(8, 8);
            this.browser.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("browser.OcxState")));
            this.browser.Size = new System.Drawing.Size(328, 160);
            this.browser.TabIndex = 0;
            // 
            // txtUrl
            // 
            this.txtUrl.Location = new System.Drawing.Point(8, 8);
            this.txtUrl.Name = "txtUrl";
            this.txtUrl.Size = new System.Drawing.Size(280, 20);
            this.txtUrl.TabIndex = 1;
            this.txtUrl.Text = "http://localhost/NUnitAspToolTest/WebForm1.aspx";
            // 
            // btnLoadUrl
            // 
            this.btnLoadUrl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnLoadUrl.Location = new System.Drawing.Point(296, 8);
            this.btnLoadUrl.Name = "btnLoadUrl";
            this.btnLoadUrl.Size = new System.Drawing.Size(72, 23);
            this.btnLoadUrl.TabIndex = 2;
            this.btnLoadUrl.Text = "Load";
            this.btnLoadUrl.Click += new System.EventHandler(this.btnLoadUrl_Click);
            // 
            // tvElements
            // 
            this.tvElements.ImageIndex = -1;
            this.tvElements.Location = new System.Drawing.Point(8, 16);
            this.tvElements.Name = "tvElements";
            this.tvElements.SelectedImageIndex = -1;
            this.tvElements.Size = new System.Drawing.Size(328, 152);
            this.tvElements.TabIndex = 4;
            this.tvElements.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvElements_AfterSelect);
            // 
            // txtOutput1
            // 
            this.txtOutput1.Location = new System.Drawing.Point(8, 312);
            this.txtOutput1.Multiline = true;
            this.txtOutput1.Name = "txtOutput1";
            this.txtOutput1.Size = new System.Drawing.Size(304, 104);
            this.txtOutput1.TabIndex = 5;
            this.txtOutput1.Text = "";
            // 
            // txtOutput2
            // 
            this.txtOutput2.Location = new System.Drawing.Point(8, 440);
            this.txtOutput2.Multiline = true;
            this.txtOutput2.Name = "txtOutput2";
            this.txtOutput2.Size = new System.Drawing.Size(304, 112);
            this.txtOutput2.TabIndex = 6;
            this.txtOutput2.Text = "";
            // 
            // lstLanguage
            // 
            this.lstLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.lstLanguage.Items.AddRange(new object[] {
                                                             "C#",
                                                             "Visual Basic"});
            this.lstLanguage.Location = new System.Drawing.Point(72, 32);
            this.lstLanguage.Name = "lstLanguage";
            this.lstLanguage.Size = new System.Drawing.Size(121, 21);
            this.lstLanguage.TabIndex = 7;
            this.lstLanguage.SelectedIndexChanged += new System.EventHandler(this.lstLanguage_SelectedIndexChanged);
            // 
            // lblDrag1
            // 
            this.lblDrag1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblDrag1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblDrag1.Location = new System.Drawing.Point(320, 312);
            this.lblDrag1.Name = "lblDrag1";
            this.lblDrag1.Size = new System.Drawing.Size(48, 104);
            this.lblDrag1.TabIndex = 8;
            this.lblDrag1.Text = "Drag this..";
            this.lblDrag1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblDrag1.Click += new System.EventHandler(this.lblDrag1_Click);
            this.lblDrag1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblDrag1_MouseDown);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                      this.tabPage2,
                                                                                      this.tabPage1});
            this.tabControl1.Location = new System.Drawing.Point(8, 56);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(360, 200);
            this.tabControl1.TabIndex = 9;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                   this.tvElements});
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(352, 174);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "DOM";
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                   this.browser});
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(352, 182);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Browser";
            // 
            // lblDrag2
            // 
            this.lblDrag2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblDrag2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblDrag2.Location = new System.Drawing.Point(320, 440);
            this.lblDrag2.Name = "lblDrag2";
            this.lblDrag2.Size = new System.Drawing.Size(48, 112);
            this.lblDrag2.TabIndex = 10;
            this.lblDrag2.Text = "Drag this..";
            this.lblDrag2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblDrag2.Click += new System.EventHandler(this.lblDrag2_Click);
            this.lblDrag2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblDrag2_MouseDown);
            // 
            // lstType
            // 
            this.lstType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.lstType.Location = new System.Drawing.Point(80, 264);
            this.lstType.Name = "lstType";
            this.lstType.Size = new System.Drawing.Size(120, 21);
            this.lstType.TabIndex = 11;
            this.lstType.SelectedIndexChanged += new System.EventHandler(this.lstType_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 269);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(72, 16);
            this.label1.TabIndex = 12;
            this.label1.Text = "Control type:";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 296);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 12);
            this.label2.TabIndex = 13;
            this.label2.Text = "Declaration:";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 424);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(100, 12);
            this.label3.TabIndex = 14;
            this.label3.Text = "Assignment:";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(8, 35);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(56, 17);
            this.label4.TabIndex = 15;
            this.label4.Text = "Language:";
            // 
            // frmMain
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(376, 558);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.label4,
                                                                          this.label3,
                                                                          this.label2,
                                                                          this.label1,
                                                                          this.lstType,
                                                                          this.lblDrag2,
                                                                          this.tabControl1,
                                                                          this.lblDrag1,
                                                                          this.lstLanguage,
                                                                          this.txtOutput2,
                                                                          this.txtOutput1,
                                                                          this.btnLoadUrl,
                                                                          this.txtUrl});
            this.Name = "frmMain";
            this.Text = "NUnitAsp Code Generator";
            this.Load += new System.EventHandler(this.frmMain_Load);
            ((System.ComponentModel.ISupportInitialize)(this.browser)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.Run(new frmMain());
		}

		private void btnLoadUrl_Click(object sender, System.EventArgs e)
		{
			// The handler is attached here and detached inside itself, so it runs once for each
			// load started from this button.
			browser.DocumentComplete += new AxSHDocVw.DWebBrowserEvents2_DocumentCompleteEventHandler(this.browser_DocumentComplete);
			browser.Navigate(this.txtUrl.Text);
		}

		private void browser_DocumentComplete(object sender, AxSHDocVw.DWebBrowserEvents2_DocumentCompleteEvent e)
		{
			browser.DocumentComplete -= new AxSHDocVw.DWebBrowserEvents2_DocumentCompleteEventHandler(this.browser_DocumentComplete);

			IHTMLDocument2 document = (IHTMLDocument2)browser.Document;
			// Only the first form is used; a page with no form leaves the tree empty.
			HTMLFormElement form = (HTMLFormElement)document.forms.item(0, 0);

			tvElements.Nodes.Clear();
			if (form == null)
				return;

			// The root node gets no Tag and has no parent, so tvElements_AfterSelect never
			// generates code for it.
			TreeNode node = new TreeNode(form.name);
			RecurseChildren(node, (IHTMLDOMNode)form);
			tvElements.Nodes.Add(node);
            node.ExpandAll();
		}

		/// <summary>
		/// Adds elements that have an id as tree nodes, tagged with the element, and nests their
		/// descendants under them. An element without an id is skipped, but its children are lifted
		/// to the current parent: an input with id txtName inside a div without an id becomes a
		/// direct child of parentTreeNode. Non-element nodes such as text are ignored.
		/// </summary>
		private void RecurseChildren(TreeNode parentTreeNode, IHTMLDOMNode parentElt)
		{
			// Get the children nodes recursively
            IHTMLDOMChildrenCollection childColl = ((IHTMLDOMChildrenCollection)(parentElt.childNodes));
            foreach (object o in childColl)
            {
                if (o is IHTMLDOMNode)
                {
                    IHTMLDOMNode node = (IHTMLDOMNode)o;
                    if (o is IHTMLElement)
                    {
                        IHTMLElement child = (IHTMLElement) o;
                        if (child.id != null)
                        {
						    TreeNode n = new TreeNode(child.id);
						    n.Tag = child;

						    if (node.hasChildNodes())
							    RecurseChildren(n, node);

						    parentTreeNode.Nodes.Add(n);
					    }
					    else if (node.hasChildNodes())
						    RecurseChildren(parentTreeNode, node);
				    }
                }
			}
		}

		private void tvElements_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
            // Skips the form root, which has no element in its Tag.
            if (e.Node.Parent != null)
            {
                System.Diagnostics.Debug.WriteLine(e.Node.Text);
                this.GenerateCode(e.Node);
            }
        }

        /// <summary>
        /// Used when the language changes; with no node selected the overload below returns at
        /// once.
        /// </summary>
        private void GenerateCode()
        {
            this.GenerateCode(this.tvElements.SelectedNode);
        }

        private void ResetStatementCollections() {
            declColl = new CodeStatementCollection();
            assignColl = new CodeStatementCollection();
        }

        /// <summary>
        /// A node with child nodes is treated as a user control: it is declared as
        /// UserControlTester and built from CurrentWebForm, then each child is declared with its
        /// own tester type and built with the user control variable as its parent. A leaf node
        /// takes its type from GetTypeOfElement on its tagged element.
        /// </summary>
        private void GenerateCode(TreeNode selectedNode)
        {
            if (selectedNode == null)
                return;

            ResetStatementCollections();

            Type controlType;

            bool multiControl = false;
            if (selectedNode.GetNodeCount(false) > 0)
            {
                controlType = typeof(UserControlTester);
                multiControl = true;
            }
            else
            {
                controlType = GetTypeOfElement(selectedNode.Tag);
            }

			
			// The element id is used unchanged as the variable name.
			string varName = selectedNode.Text;
			
			// Generate the declaration
			CodeVariableDeclarationStatement varDeclStmt = new CodeVariableDeclarationStatement(controlType, varName);
			declColl.Add(varDeclStmt);

			CodePropertyReferenceExpression inPropRef = new CodePropertyReferenceExpression(
				new CodeThisReferenceExpression(), "CurrentWebForm");
			// The id doubles as the variable name and the tester's id argument, with
			// this.CurrentWebForm as the parent argument.
			this.AddAssignment(inPropRef, controlType, varName, varName);

            // Select the appropriate control in the dropdown
            for (int i = 0; i < this.lstType.Items.Count; i++)
			{
				TypeListItem tli = (TypeListItem)this.lstType.Items[i];
				if (tli.Type == controlType)
				{
					// When the index changes, this raises lstType_SelectedIndexChanged, which
					// resets both collections and rewrites the top-level statements from the
					// chosen type. That is why the child statements below are added only after
					// this loop. A type missing from the list, such as string, leaves the
					// selection unchanged.
					this.lstType.SelectedIndex = i;
					break;
				}
			}

			// repeat for each child if it has multiple children
            if (multiControl)
            {
				foreach (TreeNode childNode in selectedNode.Nodes)
				{
					string objName = childNode.Text;
					controlType = GetTypeOfElement(childNode.Tag);

					// Generate the declaration
					varDeclStmt = new CodeVariableDeclarationStatement(
						controlType, objName);
					this.declColl.Add(
						varDeclStmt);

                    //	get name subelement after the underscore
                    string idName = objName;
                    // Keeps the text after the first underscore, so "ucAddress_txtCity" gives
                    // "txtCity". A name with no underscore, or with one only at index 0, is kept
                    // whole.
                    int pos = idName.IndexOf("_");
                    if (pos > 0)
                        idName = idName.Substring(pos + 1);

                    // Child testers get the user control variable as their parent instead of
                    // CurrentWebForm.
                    CodeVariableReferenceExpression varRef = new CodeVariableReferenceExpression(varName);
					this.AddAssignment(varRef, controlType, objName, idName);
				}
			}

			this.GenerateStatements();
		}

		private void GenerateStatements()
		{
            // Get code generator based on language
			CodeDomProvider provider;

            // Index 0 is C# and index 1 is Visual Basic, matching the order of lstLanguage items;
            // any other index throws.
            switch (this.lstLanguage.SelectedIndex)
			{
                case 0:
					provider = new CSharpCodeProvider();
                    break;

                case 1:
					provider = new Microsoft.VisualBasic.VBCodeProvider();
                    break;

				default:
					throw new NotImplementedException();
			}
			ICodeGenerator cg = provider.CreateGenerator();
			StringWriter sw = new StringWriter();
			CodeGeneratorOptions options = new CodeGeneratorOptions();

			// Do the actual generation
			foreach (CodeStatement stmt in this.declColl)
				cg.GenerateCodeFromStatement(stmt, sw, options);
			this.txtOutput1.Text = sw.ToString();
			// Empties the writer's buffer so the assignment text does not repeat the declarations.
			sw.GetStringBuilder().Length = 0;

			foreach (CodeStatement stmt in this.assignColl)
				cg.GenerateCodeFromStatement(stmt, sw, options);

			this.txtOutput2.Text = sw.ToString();
		}

		/// <summary>
		/// Appends "varName = new type(id, parent)" to assignColl, so ResetStatementCollections
		/// must have run first.
		/// </summary>
		private void AddAssignment(CodeExpression parent, Type type, string varName, string id)
		{
			CodeAssignStatement assignStmt = new CodeAssignStatement();
			assignStmt.Right = new CodeObjectCreateExpression(type,
				new CodeExpression[]
				{
					new CodePrimitiveExpression(id),
					parent
				});
			assignStmt.Left = new CodeVariableReferenceExpression(varName);

			this.assignColl.Add(assignStmt);
		}

		/// <summary>
		/// Maps a DOM element to a tester type. A select gives DropDownListTester, an input is
		/// mapped by its type attribute, an anchor gives LinkButtonTester and a table gives
		/// DataGridTester. Anything else gives LabelTester. Any exception inside the try yields
		/// typeof(string), which matches no dropdown entry.
		/// </summary>
		private Type GetTypeOfElement(object obj)
		{      
			Type controlType;
			System.Diagnostics.Debug.WriteLine(obj.GetType().ToString());

			try
			{
				if (obj is HTMLSelectElementClass)
					controlType = typeof(DropDownListTester);

				else if (obj is HTMLInputElementClass)
				{
					HTMLInputElement input = (HTMLInputElement)obj;
                    System.Diagnostics.Debug.WriteLine(input.type);

                    // The type is lowercased, so "CheckBox" matches too. Unlisted input types such
                    // as text, password or hidden fall to TextBoxTester.
                    switch (input.type.ToLower())
					{
						case "radio":
							controlType = typeof(RadioButtonTester);
							break;

						case "checkbox":
							controlType = typeof(CheckBoxTester);
							break;

						case "submit":
							controlType = typeof(ButtonTester);
							break;

						case "image":
							controlType = typeof(ImageButtonTester);
							break;

						default:
							controlType = typeof(TextBoxTester);
							break;
					}
				}
				else if (obj is HTMLAnchorElement)
					controlType = typeof(LinkButtonTester);

				else if (obj is HTMLTable)
					controlType = typeof(DataGridTester);

				// other controls get treated as labels
				else
					controlType = typeof(LabelTester);
			}
			catch (Exception e)
			{
				System.Diagnostics.Debug.WriteLine(e.ToString());
				controlType = typeof(string);
			}

			return controlType;
        }

        private void frmMain_Load(object sender, System.EventArgs e)
        {
            Version version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            // Appends the major and minor assembly version to the title, for example " v1.2".
            this.Text += string.Format(" v{0}.{1}", version.Major, version.Minor);

            // This raises lstLanguage_SelectedIndexChanged, which returns at once because no node
            // is selected yet. It also ensures GenerateStatements later finds a valid language
            // index.
            this.lstLanguage.SelectedIndex = 0;

            // Fill list of available controls
            this.lstType.DisplayMember = "Name";
            this.lstType.ValueMember = "Type";
            // The order here only sets the display order, since GenerateCode matches entries by
            // type.
            this.lstType.Items.Add(new TypeListItem(typeof(ButtonTester),"Button"));
            this.lstType.Items.Add(new TypeListItem(typeof(CheckBoxTester),"CheckBox"));
            this.lstType.Items.Add(new TypeListItem(typeof(DataGridTester),"DataGrid"));
            this.lstType.Items.Add(new TypeListItem(typeof(DropDownListTester),"DropDownList"));
            this.lstType.Items.Add(new TypeListItem(typeof(ImageButtonTester),"ImageButton"));
            this.lstType.Items.Add(new TypeListItem(typeof(LabelTester),"Label"));
            this.lstType.Items.Add(new TypeListItem(typeof(LinkButtonTester),"LinkButton"));
            this.lstType.Items.Add(new TypeListItem(typeof(ListBoxTester),"ListBox"));
            this.lstType.Items.Add(new TypeListItem(typeof(PanelTester),"Panel"));
            this.lstType.Items.Add(new TypeListItem(typeof(RadioButtonTester),"RadioButton"));
            this.lstType.Items.Add(new TypeListItem(typeof(TextBoxTester),"TextBox"));
            this.lstType.Items.Add(new TypeListItem(typeof(UserControlTester),"User Control"));
            this.lstType.Items.Add(new TypeListItem(typeof(ValidationSummaryTester),"ValidationSummary"));
		}

		private void lstLanguage_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.GenerateCode();
		}

		private void lblDrag1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Starts a copy drag carrying the declaration text.
			this.lblDrag1.DoDragDrop(this.txtOutput1.Text, DragDropEffects.Copy);
		}

		private void lblDrag1_Click(object sender, System.EventArgs e)
		{
			// Passing true keeps the text on the clipboard after the application exits.
			Clipboard.SetDataObject(this.txtOutput1.Text, true);
		}

        private void lblDrag2_Click(object sender, System.EventArgs e)
        {
            Clipboard.SetDataObject(this.txtOutput2.Text, true);
        }

        private void lblDrag2_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.lblDrag2.DoDragDrop(this.txtOutput2.Text, DragDropEffects.Copy);
        }

        /// <summary>
        /// Rebuilds only the selected node's own declaration and assignment with the chosen type;
        /// child statements of a user control are not produced here. When GenerateCode triggers
        /// this, it appends the children afterwards and renders again.
        /// </summary>
        private void lstType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (this.tvElements.SelectedNode != null)
            {
                this.ResetStatementCollections();
                TypeListItem tli = (TypeListItem)this.lstType.SelectedItem;
                string varName = this.tvElements.SelectedNode.Text;

				// Generate the declaration
				CodeVariableDeclarationStatement varDeclStmt = new CodeVariableDeclarationStatement(tli.Type, varName);
				declColl.Add(varDeclStmt);

				// Generate the assignment
				CodePropertyReferenceExpression inPropRef = new CodePropertyReferenceExpression(
					new CodeThisReferenceExpression(), "CurrentWebForm");
				this.AddAssignment(inPropRef, tli.Type, varName, varName);

				this.GenerateStatements();
            }
        }
    }
}
