/*
 * Shows a panel for FENNEDOR Desktop and downloads and runs its setup from the release server.
 * DownloadSetup must be awaited first: it reads installer.json, then streams the named setup file
 * into the temp folder while UpdateProgress moves the bar. InstallSetup then starts the file whose
 * path DownloadSetup stored in _setupFileName and returns its exit code. Every control change goes
 * through Invoke, so these calls need not run on the UI thread.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Fennedor.Desktop.Installer;

public class FennedorDesktopControl : UserControl
{
    private readonly string _baseUrl = $"{Properties.Settings.Default.ReleaseServerUrl}/fennedor-desktop";

    private InstallerInfo? _installerInfo;
    private string? _setupFileName;

    private CancellationTokenSource _cts = new CancellationTokenSource();

    public FennedorDesktopControl()
    {
        InitializeComponent();

        // The designer leaves the bar at 50, so it is reset to 0 and hidden until a download
        // starts.
        panelProgess.Visible = false;
        progressBar.Value = 0;

        labelFennedorDesktopDescription.Text = I18n.GetText("FennedorDesktopDescription");
        linkLabelFennedorDesktop.Text = I18n.GetText("FennedorDesktopLinkDescription");
    }

    private void linkLabelFennedorDesktop_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        Process.Start("https://my.vendor.example/res/129");
    }

    public async Task DownloadSetup()
    {
        try
        {
            ShowProgress("Loading setup info ...");
            _installerInfo = await InstallerHttpClient.GetInstallerInfo(_baseUrl + "/installer.json");

            string installerUrl = _baseUrl + $"/{_installerInfo.SetupFileName}";

            ShowProgress("Downloading FENNEDOR Desktop setup ...");
            // Only the last path segment is kept: a SetupFileName of "win/setup.exe" is fetched
            // from <root>/win/setup.exe but saved as <temp>/setup.exe.
            _setupFileName = Path.Combine(Path.GetTempPath(), Path.GetFileName(_installerInfo.SetupFileName));

            // File.Create overwrites an earlier copy, and the using block closes the file before
            // InstallSetup runs it.
            using (FileStream fs = File.Create(_setupFileName))
            {
                await InstallerHttpClient.Download(installerUrl, fs, UpdateProgress, _cts.Token);
            }
        }
        catch (Exception ex)
        {
            throw new Exception("Error while downloading FENNEDOR Desktop setup.\r\n\r\n" + ex.Message);
        }
    }

    public async Task<int> InstallSetup()
    {
        ShowProgress("Installing FENNEDOR Desktop ...");

        // The wait runs on a pool thread so the UI stays responsive, and "/S" is passed as the
        // setup's only argument.
        int exitCode = await Task.Run(() =>
        {
            using Process proc = Process.Start(_setupFileName, "/S")!;
            proc.WaitForExit();
            return proc.ExitCode;
        });

        HideProgress();

        return exitCode;
    }

    private void ShowProgress(string text)
    {
        this.Invoke(() =>
        {
            labelProgress.Text = text;
            panelProgess.Visible = true;
        });
    }

    private void HideProgress()
    {
        this.Invoke(() =>
        {
            panelProgess.Visible = false;
        });
    }

    private void UpdateProgress(long totalBytes, long bytesRead)
    {
        // A total of -1 is taken as unknown, and the bar is left unchanged rather than divided by
        // it.
        if (totalBytes == -1)
        {
            return;
        }

        // For example, 2,500,000 of 10,000,000 bytes gives 25.0, which Convert.ToInt32 turns into
        // the bar value 25.
        double downloadPercentage = (double)bytesRead / totalBytes * 100;

        this.Invoke(() =>
        {
            progressBar.Value = Convert.ToInt32(downloadPercentage);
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
        this.panelFennedorDesktop = new System.Windows.Forms.Panel();
        this.linkLabelFennedorDesktop = new System.Windows.Forms.LinkLabel();
        this.panelProgess = new System.Windows.Forms.Panel();
        this.labelProgress = new System.Windows.Forms.Label();
        this.progressBar = new System.Windows.Forms.ProgressBar();
        this.labelFennedorDesktopDescription = new System.Windows.Forms.Label();
        this.panelFennedorDesktop.SuspendLayout();
        this.panelProgess.SuspendLayout();
        this.SuspendLayout();

        this.panelFennedorDesktop.BackColor = System.Drawing.Color.White;
        this.panelFennedorDesktop.Controls.Add(this.linkLabelFennedorDesktop);
        this.panelFennedorDesktop.Controls.Add(this.panelProgess);
        this.panelFennedorDesktop.Controls.Add(this.labelFennedorDesktopDescription);
        this.panelFennedorDesktop.Dock = System.Windows.Forms.DockStyle.Fill;
        this.panelFennedorDesktop.Location = new System.Drawing.Point(0, 0);
        this.panelFennedorDesktop.Name = "panelFennedorDesktop";
        this.panelFennedorDesktop.Padding = new System.Windows.Forms.Padding(10);
        this.panelFennedorDesktop.Size = new System.Drawing.Size(632, 350);
        this.panelFennedorDesktop.TabIndex = 12;

        this.linkLabelFennedorDesktop.AutoSize = true;
        this.linkLabelFennedorDesktop.Location = new System.Drawing.Point(10, 152);
        this.linkLabelFennedorDesktop.Name = "linkLabelFennedorDesktop";
        this.linkLabelFennedorDesktop.Size = new System.Drawing.Size(138, 13);
        this.linkLabelFennedorDesktop.TabIndex = 13;
        this.linkLabelFennedorDesktop.TabStop = true;
        this.linkLabelFennedorDesktop.Text = "linkLabelFennedorDesktop";
        this.linkLabelFennedorDesktop.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelFennedorDesktop_LinkClicked);

        this.panelProgess.BackColor = System.Drawing.SystemColors.Window;
        this.panelProgess.Controls.Add(this.labelProgress);
        this.panelProgess.Controls.Add(this.progressBar);
        this.panelProgess.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.panelProgess.Location = new System.Drawing.Point(10, 280);
        this.panelProgess.Name = "panelProgess";
        this.panelProgess.Size = new System.Drawing.Size(612, 60);
        this.panelProgess.TabIndex = 12;

        this.labelProgress.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.labelProgress.BackColor = System.Drawing.Color.White;
        this.labelProgress.Location = new System.Drawing.Point(10, 10);
        this.labelProgress.Name = "labelProgress";
        this.labelProgress.Size = new System.Drawing.Size(592, 13);
        this.labelProgress.TabIndex = 8;
        this.labelProgress.Text = "Download progress";
        this.labelProgress.TextAlign = System.Drawing.ContentAlignment.TopCenter;

        this.progressBar.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.progressBar.Location = new System.Drawing.Point(10, 30);
        this.progressBar.Name = "progressBar";
        this.progressBar.Size = new System.Drawing.Size(592, 15);
        this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
        this.progressBar.TabIndex = 7;
        this.progressBar.Value = 50;

        this.labelFennedorDesktopDescription.Dock = System.Windows.Forms.DockStyle.Top;
        this.labelFennedorDesktopDescription.Location = new System.Drawing.Point(10, 10);
        this.labelFennedorDesktopDescription.Name = "labelFennedorDesktopDescription";
        this.labelFennedorDesktopDescription.Size = new System.Drawing.Size(612, 74);
        this.labelFennedorDesktopDescription.TabIndex = 10;
        this.labelFennedorDesktopDescription.Text = "FENNEDOR Desktop";

        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.panelFennedorDesktop);
        this.Name = "FennedorDesktopControl";
        this.Size = new System.Drawing.Size(632, 350);
        this.panelFennedorDesktop.ResumeLayout(false);
        this.panelFennedorDesktop.PerformLayout();
        this.panelProgess.ResumeLayout(false);
        this.ResumeLayout(false);
    }

    private System.ComponentModel.IContainer? components = null;
    private System.Windows.Forms.Panel panelFennedorDesktop;
    private System.Windows.Forms.Label labelFennedorDesktopDescription;
    private System.Windows.Forms.Panel panelProgess;
    private System.Windows.Forms.Label labelProgress;
    private System.Windows.Forms.ProgressBar progressBar;
    private System.Windows.Forms.LinkLabel linkLabelFennedorDesktop;
}
