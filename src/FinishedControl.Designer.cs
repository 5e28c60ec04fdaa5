namespace Fennedor.Desktop.Installer
{
    partial class FinishedControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelFennedorDesktop = new System.Windows.Forms.Panel();
            this.checkBoxRunApplication = new System.Windows.Forms.CheckBox();
            this.linkLabelFennedorDesktop = new System.Windows.Forms.LinkLabel();
            this.labelFinishedDescription = new System.Windows.Forms.Label();
            this.panelFennedorDesktop.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelFennedorDesktop
            // 
            this.panelFennedorDesktop.BackColor = System.Drawing.Color.White;
            this.panelFennedorDesktop.Controls.Add(this.checkBoxRunApplication);
            this.panelFennedorDesktop.Controls.Add(this.linkLabelFennedorDesktop);
            this.panelFennedorDesktop.Controls.Add(this.labelFinishedDescription);
            this.panelFennedorDesktop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelFennedorDesktop.Location = new System.Drawing.Point(0, 0);
            this.panelFennedorDesktop.Name = "panelFennedorDesktop";
            this.panelFennedorDesktop.Padding = new System.Windows.Forms.Padding(10);
            this.panelFennedorDesktop.Size = new System.Drawing.Size(636, 350);
            this.panelFennedorDesktop.TabIndex = 13;
            // 
            // checkBoxRunApplication
            // 
            this.checkBoxRunApplication.AutoSize = true;
            this.checkBoxRunApplication.Checked = true;
            this.checkBoxRunApplication.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxRunApplication.Location = new System.Drawing.Point(13, 146);
            this.checkBoxRunApplication.Name = "checkBoxRunApplication";
            this.checkBoxRunApplication.Size = new System.Drawing.Size(161, 17);
            this.checkBoxRunApplication.TabIndex = 15;
            this.checkBoxRunApplication.Text = "Start FENNEDOR Desktop";
            this.checkBoxRunApplication.UseVisualStyleBackColor = true;
            // 
            // linkLabelFennedorDesktop
            // 
            this.linkLabelFennedorDesktop.AutoSize = true;
            this.linkLabelFennedorDesktop.Location = new System.Drawing.Point(10, 99);
            this.linkLabelFennedorDesktop.Name = "linkLabelFennedorDesktop";
            this.linkLabelFennedorDesktop.Size = new System.Drawing.Size(138, 13);
            this.linkLabelFennedorDesktop.TabIndex = 14;
            this.linkLabelFennedorDesktop.TabStop = true;
            this.linkLabelFennedorDesktop.Text = "linkLabelFennedorDesktop";
            this.linkLabelFennedorDesktop.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelFennedorDesktop_LinkClicked);
            // 
            // labelFinishedDescription
            // 
            this.labelFinishedDescription.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelFinishedDescription.Location = new System.Drawing.Point(10, 10);
            this.labelFinishedDescription.Name = "labelFinishedDescription";
            this.labelFinishedDescription.Size = new System.Drawing.Size(616, 74);
            this.labelFinishedDescription.TabIndex = 10;
            this.labelFinishedDescription.Text = "FENNEDOR Desktop was succesfully installed.";
            // 
            // FinishedControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelFennedorDesktop);
            this.Name = "FinishedControl";
            this.Size = new System.Drawing.Size(636, 350);
            this.panelFennedorDesktop.ResumeLayout(false);
            this.panelFennedorDesktop.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelFennedorDesktop;
        private System.Windows.Forms.Label labelFinishedDescription;
        private System.Windows.Forms.LinkLabel linkLabelFennedorDesktop;
        private System.Windows.Forms.CheckBox checkBoxRunApplication;
    }
}
