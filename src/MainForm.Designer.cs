namespace Fennedor.Desktop.Installer
{
    partial class MainForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnClose = new System.Windows.Forms.Button();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.btnNext = new System.Windows.Forms.Button();
            this.panelHeader = new System.Windows.Forms.Panel();
            this.labelTitle = new System.Windows.Forms.Label();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.panelSeperator = new System.Windows.Forms.Panel();
            this.panelMain = new System.Windows.Forms.Panel();
            this.fennedorDesktopControl = new Fennedor.Desktop.Installer.FennedorDesktopControl();
            this.fennedorOutlookAddinControl = new Fennedor.Desktop.Installer.FennedorOutlookAddinControl();
            this.fennedorWindowsControl = new Fennedor.Desktop.Installer.FennedorWindowsControl();
            this.finishedControl = new Fennedor.Desktop.Installer.FinishedControl();
            this.pictureBoxLogo = new System.Windows.Forms.PictureBox();
            this.panelButtons.SuspendLayout();
            this.panelHeader.SuspendLayout();
            this.panelMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(466, 10);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(150, 30);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "Cancel";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // panelButtons
            // 
            this.panelButtons.BackColor = System.Drawing.Color.White;
            this.panelButtons.Controls.Add(this.btnNext);
            this.panelButtons.Controls.Add(this.btnClose);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.Location = new System.Drawing.Point(0, 421);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(644, 60);
            this.panelButtons.TabIndex = 0;
            // 
            // btnNext
            // 
            this.btnNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNext.Location = new System.Drawing.Point(298, 10);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(150, 30);
            this.btnNext.TabIndex = 0;
            this.btnNext.Text = "Next";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // panelHeader
            // 
            this.panelHeader.BackColor = System.Drawing.Color.White;
            this.panelHeader.Controls.Add(this.pictureBoxLogo);
            this.panelHeader.Controls.Add(this.labelTitle);
            this.panelHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelHeader.Location = new System.Drawing.Point(0, 0);
            this.panelHeader.Name = "panelHeader";
            this.panelHeader.Size = new System.Drawing.Size(644, 70);
            this.panelHeader.TabIndex = 14;
            // 
            // labelTitle
            // 
            this.labelTitle.AutoSize = true;
            this.labelTitle.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTitle.ForeColor = System.Drawing.Color.Gray;
            this.labelTitle.Location = new System.Drawing.Point(343, 14);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(250, 36);
            this.labelTitle.TabIndex = 0;
            this.labelTitle.Text = "Desktop Installer";
            // 
            // panelSeperator
            // 
            this.panelSeperator.BackColor = System.Drawing.Color.LightGray;
            this.panelSeperator.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelSeperator.Location = new System.Drawing.Point(0, 70);
            this.panelSeperator.Name = "panelSeperator";
            this.panelSeperator.Size = new System.Drawing.Size(644, 1);
            this.panelSeperator.TabIndex = 18;
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.fennedorDesktopControl);
            this.panelMain.Controls.Add(this.fennedorOutlookAddinControl);
            this.panelMain.Controls.Add(this.fennedorWindowsControl);
            this.panelMain.Controls.Add(this.finishedControl);
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(0, 71);
            this.panelMain.Name = "panelMain";
            this.panelMain.Padding = new System.Windows.Forms.Padding(10);
            this.panelMain.Size = new System.Drawing.Size(644, 350);
            this.panelMain.TabIndex = 19;
            // 
            // fennedorDesktopControl
            // 
            this.fennedorDesktopControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fennedorDesktopControl.Location = new System.Drawing.Point(10, 10);
            this.fennedorDesktopControl.Name = "fennedorDesktopControl";
            this.fennedorDesktopControl.Size = new System.Drawing.Size(624, 330);
            this.fennedorDesktopControl.TabIndex = 15;
            this.fennedorDesktopControl.Visible = false;
            // 
            // fennedorOutlookAddinControl
            // 
            this.fennedorOutlookAddinControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fennedorOutlookAddinControl.Location = new System.Drawing.Point(10, 10);
            this.fennedorOutlookAddinControl.Name = "fennedorOutlookAddinControl";
            this.fennedorOutlookAddinControl.Size = new System.Drawing.Size(624, 330);
            this.fennedorOutlookAddinControl.TabIndex = 16;
            this.fennedorOutlookAddinControl.Visible = false;
            this.fennedorOutlookAddinControl.OutlookAddinTaskChanged += new System.EventHandler(this.fennedorOutlookAddinControl_OutlookAddinTaskChanged);
            // 
            // fennedorWindowsControl
            // 
            this.fennedorWindowsControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fennedorWindowsControl.Location = new System.Drawing.Point(10, 10);
            this.fennedorWindowsControl.Name = "fennedorWindowsControl";
            this.fennedorWindowsControl.Size = new System.Drawing.Size(624, 330);
            this.fennedorWindowsControl.TabIndex = 17;
            this.fennedorWindowsControl.Visible = false;
            // 
            // finishedControl
            // 
            this.finishedControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.finishedControl.Location = new System.Drawing.Point(10, 10);
            this.finishedControl.Name = "finishedControl";
            this.finishedControl.Size = new System.Drawing.Size(624, 330);
            this.finishedControl.TabIndex = 18;
            // 
            // pictureBoxLogo
            // 
            this.pictureBoxLogo.Image = global::Fennedor.Desktop.Installer.Properties.Resources.fennedor_logo_306x50;
            this.pictureBoxLogo.Location = new System.Drawing.Point(20, 3);
            this.pictureBoxLogo.Name = "pictureBoxLogo";
            this.pictureBoxLogo.Size = new System.Drawing.Size(306, 50);
            this.pictureBoxLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxLogo.TabIndex = 1;
            this.pictureBoxLogo.TabStop = false;
            // 
            // MainForm
            // 
            this.AcceptButton = this.btnNext;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(644, 481);
            this.ControlBox = false;
            this.Controls.Add(this.panelMain);
            this.Controls.Add(this.panelSeperator);
            this.Controls.Add(this.panelHeader);
            this.Controls.Add(this.panelButtons);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = " ";
            this.TopMost = true;
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this.panelButtons.ResumeLayout(false);
            this.panelHeader.ResumeLayout(false);
            this.panelHeader.PerformLayout();
            this.panelMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Panel panelButtons;
        private System.Windows.Forms.Panel panelHeader;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.ColorDialog colorDialog1;
        private System.Windows.Forms.Button btnNext;
        private FennedorDesktopControl fennedorDesktopControl;
        private FennedorOutlookAddinControl fennedorOutlookAddinControl;
        private FennedorWindowsControl fennedorWindowsControl;
        private System.Windows.Forms.Panel panelSeperator;
        private System.Windows.Forms.Panel panelMain;
        private FinishedControl finishedControl;
        private System.Windows.Forms.PictureBox pictureBoxLogo;
    }
}
