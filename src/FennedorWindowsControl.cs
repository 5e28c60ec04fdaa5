/*
 * Shows whether FENNEDOR for Windows is installed and offers only its removal. RefreshStatus reads
 * the version through WindowsRegistry, setting _isInstalled and the version label.
 * FennedorWindowsTask then yields Uninstall when the product is installed and None otherwise.
 * Uninstall splits the registry's uninstall command into program and arguments, runs it and
 * returns its exit code.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Fennedor.Desktop.Installer;

public class FennedorWindowsControl : UserControl
{
    private bool _isInstalled = false;

    public FennedorWindowsTask FennedorWindowsTask => GetFennedorWindowsTask();

    public event EventHandler? FennedorWindowsTaskChanged;

    protected virtual void OnFennedorWindowsTaskChanged()
    {
        FennedorWindowsTaskChanged?.Invoke(this, EventArgs.Empty);
    }    

    public FennedorWindowsControl()
    {
        // The constructor does no detection, so _isInstalled stays false and the task stays None
        // until RefreshStatus is called.
        InitializeComponent();

        labelFennedorWindowsDescription.Text = I18n.GetText("FennedorWindowsDescription");
    }

    public void RefreshStatus()
    {
        DetectFennedorForWindows();
    }

    private FennedorWindowsTask GetFennedorWindowsTask()
    {
        return (_isInstalled == false) ? FennedorWindowsTask.None : FennedorWindowsTask.Uninstall;
    }

    private void DetectFennedorForWindows()
    {
        string? version = WindowsRegistry.GetFennedorWindowsVersion();
        // A null or empty DisplayVersion counts as not installed.
        _isInstalled = !String.IsNullOrEmpty(version);

        labelWindowsVersion.Text = _isInstalled ? "Installed version " + version : "Not installed";
    }

    public Task<int> Uninstall()
    {
        string? uninstallString = WindowsRegistry.GetFennedorWindowsUninstallString();
        // A quoted program path may hold spaces: it ends at its closing quote.
        char separator = uninstallString!.StartsWith("\"") ? '"' : ' ';
        // A quoted path ends at the next quote and an unquoted one at the first space. The
        // remaining pieces are rejoined and trimmed as the arguments.
        string? exeFileName = uninstallString.TrimStart('"').Split(separator).FirstOrDefault();
        string parameter = String.Join(separator.ToString(), uninstallString.TrimStart('"').Split(separator).Skip(1).ToArray()).Trim();

        // The uninstaller is waited for on a pool thread, and its exit code becomes the task's
        // result.
        return Task.Run(() =>
        {
            using Process proc = Process.Start(exeFileName!, parameter)!;
            proc.WaitForExit();
            return proc.ExitCode;
        });
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.panelFennedorWindows = new System.Windows.Forms.Panel();
        this.labelFennedorWindowsDescription = new System.Windows.Forms.Label();
        this.label1 = new System.Windows.Forms.Label();
        this.labelWindowsVersion = new System.Windows.Forms.Label();
        this.panelFennedorWindows.SuspendLayout();
        this.SuspendLayout();

        this.panelFennedorWindows.BackColor = System.Drawing.Color.White;
        this.panelFennedorWindows.Controls.Add(this.labelFennedorWindowsDescription);
        this.panelFennedorWindows.Controls.Add(this.label1);
        this.panelFennedorWindows.Controls.Add(this.labelWindowsVersion);
        this.panelFennedorWindows.Dock = System.Windows.Forms.DockStyle.Fill;
        this.panelFennedorWindows.Location = new System.Drawing.Point(0, 0);
        this.panelFennedorWindows.Name = "panelFennedorWindows";
        this.panelFennedorWindows.Padding = new System.Windows.Forms.Padding(10);
        this.panelFennedorWindows.Size = new System.Drawing.Size(714, 350);
        this.panelFennedorWindows.TabIndex = 13;

        this.labelFennedorWindowsDescription.Dock = System.Windows.Forms.DockStyle.Top;
        this.labelFennedorWindowsDescription.Location = new System.Drawing.Point(10, 10);
        this.labelFennedorWindowsDescription.Name = "labelFennedorWindowsDescription";
        this.labelFennedorWindowsDescription.Size = new System.Drawing.Size(694, 150);
        this.labelFennedorWindowsDescription.TabIndex = 11;
        this.labelFennedorWindowsDescription.Text = "FENNEDOR for Windows";

        this.label1.AutoSize = true;
        this.label1.Enabled = false;
        this.label1.Location = new System.Drawing.Point(13, 170);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(136, 13);
        this.label1.TabIndex = 1;
        this.label1.Text = "FENNEDOR for Windows";

        this.labelWindowsVersion.AutoSize = true;
        this.labelWindowsVersion.Enabled = false;
        this.labelWindowsVersion.Location = new System.Drawing.Point(13, 190);
        this.labelWindowsVersion.Name = "labelWindowsVersion";
        this.labelWindowsVersion.Size = new System.Drawing.Size(24, 13);
        this.labelWindowsVersion.TabIndex = 3;
        this.labelWindowsVersion.Text = "n/a";

        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.panelFennedorWindows);
        this.Name = "FennedorWindowsControl";
        this.Size = new System.Drawing.Size(714, 350);
        this.panelFennedorWindows.ResumeLayout(false);
        this.panelFennedorWindows.PerformLayout();
        this.ResumeLayout(false);
    }

    private System.ComponentModel.IContainer? components = null;
    private System.Windows.Forms.Panel panelFennedorWindows;
    private System.Windows.Forms.Label labelFennedorWindowsDescription;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Label labelWindowsVersion;
}
