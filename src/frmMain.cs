/*
 * Shows one window where the user picks the game folder and writes its registry settings. The text
 * box holds the path. Every edit re-enables Save only while System\UnrealTournament.exe exists
 * under the typed folder. Browse fills the box only with a folder that passes the same check. Save
 * hands the trimmed path to UT99Registry.CreateSettings and reports success or the exception
 * message.
 */
#region Using Directives

using System;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using UT99RegFix.Src.Inc;

#endregion

namespace UT99RegFix
{
	public class frmMain : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.StatusStrip statusStrip1;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox IDTxtPath;
		private System.Windows.Forms.Button IDBtnSave;
		private System.Windows.Forms.Button IDBtnBrowse;
		private System.Windows.Forms.FolderBrowserDialog IDFolderBrowser;
		
		public frmMain()
		{
			InitializeComponent();
		}
		
		private void IDBtnBrowse_Click(object sender, System.EventArgs e)
		{
			// Start the dialog at the typed folder when it exists; otherwise it opens at its
			// default location.
			if (Directory.Exists(IDTxtPath.Text)
			    )
				IDFolderBrowser.SelectedPath = IDTxtPath.Text;
			
			// If the chosen folder lacks the executable, OK on the prompt reopens the dialog
			// through a recursive call, and Cancel leaves the box unchanged.
			if (IDFolderBrowser.ShowDialog() == DialogResult.OK)
				if (File.Exists(IDFolderBrowser.SelectedPath + @"\System\UnrealTournament.exe")
				    )
					IDTxtPath.Text = IDFolderBrowser.SelectedPath;
				else
					if (MessageBox.Show("Could not found Unreal Tournament executable.\n" + "Choose again?", "Error", MessageBoxButtons.OKCancel, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1) == DialogResult.OK)
				IDBtnBrowse_Click(sender, e);
		}
		
		private void IDBtnSave_Click(object sender, System.EventArgs e)
		{
			UT99Registry ut99Reg = new UT99Registry();
			try
			{
				// Trimming removes stray spaces that would otherwise end up inside every registry
				// path string.
				ut99Reg.CreateSettings(IDTxtPath.Text.Trim());
			}
			catch (Exception ex)
			{
				// Writing under LocalMachine or ClassesRoot needs administrator rights.
				MessageBox.Show("Could not write registry settings.\n" + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				// Returning skips the success message after a failure.
				return;
			}
			ut99Reg = null;
			
			MessageBox.Show("Registry settings written successfully.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
		private void IDTxtPath_TextChanged(object sender, System.EventArgs e)
		{
            // Example: the text C:\UT enables Save only if C:\UT\System\UnrealTournament.exe
            // exists; Save starts disabled until this check passes.
            IDBtnSave.Enabled = File.Exists(IDTxtPath.Text + @"\System\UnrealTournament.exe");
		}
		
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
			this.label1 = new System.Windows.Forms.Label();
			this.IDTxtPath = new System.Windows.Forms.TextBox();
			this.IDBtnSave = new System.Windows.Forms.Button();
			this.IDBtnBrowse = new System.Windows.Forms.Button();
			this.IDFolderBrowser = new System.Windows.Forms.FolderBrowserDialog();
			this.statusStrip1.SuspendLayout();
			this.SuspendLayout();
			//
			// statusStrip1
			//
			this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.toolStripStatusLabel1
			});
			this.statusStrip1.Location = new System.Drawing.Point(0, 87);
			this.statusStrip1.Name = "statusStrip1";
			this.statusStrip1.Size = new System.Drawing.Size(371, 22);
			this.statusStrip1.TabIndex = 0;
			this.statusStrip1.Text = "statusStrip1";
			//
			// toolStripStatusLabel1
			//
			this.toolStripStatusLabel1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
			this.toolStripStatusLabel1.Size = new System.Drawing.Size(238, 17);
			this.toolStripStatusLabel1.Text = " Copyright © 2001-2007, PRIVARO";
			//
			// label1
			//
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.label1.Location = new System.Drawing.Point(12, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(36, 13);
			this.label1.TabIndex = 1;
			this.label1.Text = "Path:";
			//
			// IDTxtPath
			//
			this.IDTxtPath.Location = new System.Drawing.Point(12, 25);
			this.IDTxtPath.Name = "IDTxtPath";
			this.IDTxtPath.Size = new System.Drawing.Size(318, 21);
			this.IDTxtPath.TabIndex = 2;
			this.IDTxtPath.TextChanged += new System.EventHandler(this.IDTxtPath_TextChanged);
			//
			// IDBtnSave
			//
			this.IDBtnSave.Enabled = false;
			this.IDBtnSave.Location = new System.Drawing.Point(11, 55);
			this.IDBtnSave.Name = "IDBtnSave";
			this.IDBtnSave.Size = new System.Drawing.Size(75, 23);
			this.IDBtnSave.TabIndex = 3;
			this.IDBtnSave.Text = "Save";
			this.IDBtnSave.UseVisualStyleBackColor = true;
			this.IDBtnSave.Click += new System.EventHandler(this.IDBtnSave_Click);
			//
			// IDBtnBrowse
			//
			this.IDBtnBrowse.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.IDBtnBrowse.Location = new System.Drawing.Point(336, 24);
			this.IDBtnBrowse.Name = "IDBtnBrowse";
			this.IDBtnBrowse.Size = new System.Drawing.Size(24, 23);
			this.IDBtnBrowse.TabIndex = 5;
			this.IDBtnBrowse.Text = "...";
			this.IDBtnBrowse.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.IDBtnBrowse.UseVisualStyleBackColor = true;
			this.IDBtnBrowse.Click += new System.EventHandler(this.IDBtnBrowse_Click);
			//
			// IDFolderBrowser
			//
			this.IDFolderBrowser.Description = "Choose Unreal Tournament major path:";
			this.IDFolderBrowser.ShowNewFolderButton = false;
			//
			// frmMain
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(371, 109);
			this.Controls.Add(this.IDBtnBrowse);
			this.Controls.Add(this.IDBtnSave);
			this.Controls.Add(this.IDTxtPath);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.statusStrip1);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "frmMain";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "UT99 Registry Fix";
			this.statusStrip1.ResumeLayout(false);
			this.statusStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
