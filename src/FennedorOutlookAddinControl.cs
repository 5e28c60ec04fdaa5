/*
 * Shows whether the FENNEDOR Outlook add-in is installed and turns one checkbox into the action to
 * take. Detection reads the add-in's version through WindowsRegistry, caches the result in
 * _isInstalled and writes it to the version label. OutlookAddinTask combines that cached flag with
 * the checkbox, and OutlookAddinTaskChanged fires whenever the box is toggled. Installing follows
 * a fixed order: DownloadSetup fetches installer.json and the setup file into the temp folder,
 * then InstallSetup runs it. Uninstall instead runs the command stored in the add-in's registry
 * entry.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Fennedor.Desktop.Installer;

public class FennedorOutlookAddinControl : UserControl
{
    /// <summary>
    /// Only DetectFennedorOutlookAddin sets this, so OutlookAddinTask reflects the state found by
    /// the last IsInstalled or RefreshStatus call.
    /// </summary>
    private bool _isInstalled = false;

    public FennedorOutlookAddinTask OutlookAddinTask => GetOutlookAddinTask();

    public event EventHandler OutlookAddinTaskChanged;

    protected virtual void OnOutlookAddinTaskChanged()
    {
        OutlookAddinTaskChanged?.Invoke(this, EventArgs.Empty);
    }

    private readonly string _baseUrl = $"{Properties.Settings.Default.ReleaseServerUrl}/fennedor-outlook-addin";

    private InstallerInfo? _installerInfo;
    private string? _setupFileName;

    private CancellationTokenSource _cts = new CancellationTokenSource();

    public FennedorOutlookAddinControl()
    {
        InitializeComponent();

        panelProgess.Visible = false;
        progressBar.Value = 0;
        checkBoxOption.Checked = false;

        labelFennedorAddinDescription.Text = I18n.GetText("FennedorOutlookAddinDescription");

        // Detects the add-in here so that _isInstalled and the version label are set before any
        // caller reads OutlookAddinTask.
        RefreshStatus();
    }

    /// <summary>
    /// Re-reads the registry through IsInstalled, then labels the checkbox with the action opposite
    /// to the current state.
    /// </summary>
    public void RefreshStatus()
    {
        if (IsInstalled())
        {
            checkBoxOption.Text = I18n.GetText("UninstallFENNEDOROutlookAddin");
        }
        else
        {
            checkBoxOption.Text = I18n.GetText("InstallFENNEDOROutlookAddin");
        }
    }

    private void checkBoxOption_CheckedChanged(object sender, EventArgs e)
    {
        OnOutlookAddinTaskChanged();
    }

    private FennedorOutlookAddinTask GetOutlookAddinTask()
    {
        // If the add-in is installed, unchecked means Update and checked means Uninstall. If it is
        // not installed, unchecked means None and checked means Install.
        if (_isInstalled)
        {
            return (checkBoxOption.Checked == false) ? FennedorOutlookAddinTask.Update : FennedorOutlookAddinTask.Uninstall;
        }
        else
        {
            return (checkBoxOption.Checked == false) ? FennedorOutlookAddinTask.None : FennedorOutlookAddinTask.Install;
        }
    }

    public bool IsInstalled()
    {
        DetectFennedorOutlookAddin();
        return _isInstalled;
    }

    private void DetectFennedorOutlookAddin()
    {
        string? version = WindowsRegistry.GetFennedorOutlookAddinVersion();
        _isInstalled = !String.IsNullOrEmpty(version);

        // A null or empty DisplayVersion counts as not installed. Otherwise the label shows the
        // localized prefix followed by the version.
        labelOutlookAddinVersion.Text = _isInstalled ? $"{I18n.GetText("InstalledVersion")} {version}" : I18n.GetText("NotInstalled");
    }

    public async Task DownloadSetup()
    {
        try
        {
            ShowProgress("Loading setup info ...");
            _installerInfo = await InstallerHttpClient.GetInstallerInfo(_baseUrl + "/installer.json");

            string installerUrl = _baseUrl + $"/{_installerInfo.SetupFileName}";

            ShowProgress("Downloading FENNEDOR Outlook Addin setup ...");
            _setupFileName = Path.Combine(Path.GetTempPath(), Path.GetFileName(_installerInfo.SetupFileName));

            using (FileStream fs = File.Create(_setupFileName))
            {
                await InstallerHttpClient.Download(installerUrl, fs, UpdateProgress, _cts.Token);
            }
        }
        catch (Exception ex)
        {
            throw new Exception("Error while downloading FENNEDOR Outlook Addin setup.\r\n\r\n" + ex.Message);
        }
    }

    public async Task<int> InstallSetup()
    {
        ShowProgress("Installing FENNEDOR Outlook Addin ...");

        // This setup starts with no arguments, and the wait runs on a pool thread so the UI stays
        // responsive.
        int exitCode = await Task.Run(() =>
        {
            using Process proc = Process.Start(_setupFileName)!;
            proc.WaitForExit();
            return proc.ExitCode;
        });

        HideProgress();

        return exitCode;
    }

    public Task<int> Uninstall()
    {
        string? uninstallString = WindowsRegistry.GetFennedorOutlookAddinUninstallString();
        // A quoted program path may hold spaces: it ends at its closing quote.
        char separator = uninstallString!.StartsWith("\"") ? '"' : ' ';
        string? exeFileName = uninstallString.TrimStart('"').Split(separator).FirstOrDefault();
        // Rejoins the remaining pieces with the same separator and trims them, so the examples
        // give "/q" and "/x /q".
        string parameter = String.Join(separator.ToString(), uninstallString.TrimStart('"').Split(separator).Skip(1).ToArray()).Trim();

        // The returned task is not awaited here, so the caller decides when to wait for the
        // uninstaller's exit code.
        return Task.Run(() =>
        {
            using Process proc = Process.Start(exeFileName!, parameter)!;
            proc.WaitForExit();
            return proc.ExitCode;
        });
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
        if (totalBytes == -1)
        {
            return;
        }

        // For example, 600 of 2,400 bytes gives 25.0, which becomes the bar value 25.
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
        this.panelFennedorAddin = new System.Windows.Forms.Panel();
        this.checkBoxOption = new System.Windows.Forms.CheckBox();
        this.panelProgess = new System.Windows.Forms.Panel();
        this.labelProgress = new System.Windows.Forms.Label();
        this.progressBar = new System.Windows.Forms.ProgressBar();
        this.labelFennedorAddinDescription = new System.Windows.Forms.Label();
        this.label2 = new System.Windows.Forms.Label();
        this.labelOutlookAddinVersion = new System.Windows.Forms.Label();
        this.panelFennedorAddin.SuspendLayout();
        this.panelProgess.SuspendLayout();
        this.SuspendLayout();

        this.panelFennedorAddin.BackColor = System.Drawing.Color.White;
        this.panelFennedorAddin.Controls.Add(this.checkBoxOption);
        this.panelFennedorAddin.Controls.Add(this.panelProgess);
        this.panelFennedorAddin.Controls.Add(this.labelFennedorAddinDescription);
        this.panelFennedorAddin.Controls.Add(this.label2);
        this.panelFennedorAddin.Controls.Add(this.labelOutlookAddinVersion);
        this.panelFennedorAddin.Dock = System.Windows.Forms.DockStyle.Fill;
        this.panelFennedorAddin.Location = new System.Drawing.Point(0, 0);
        this.panelFennedorAddin.Name = "panelFennedorAddin";
        this.panelFennedorAddin.Padding = new System.Windows.Forms.Padding(10);
        this.panelFennedorAddin.Size = new System.Drawing.Size(607, 350);
        this.panelFennedorAddin.TabIndex = 13;

        this.checkBoxOption.AutoSize = true;
        this.checkBoxOption.Location = new System.Drawing.Point(13, 230);
        this.checkBoxOption.Name = "checkBoxOption";
        this.checkBoxOption.Size = new System.Drawing.Size(105, 17);
        this.checkBoxOption.TabIndex = 14;
        this.checkBoxOption.Text = "checkBoxOption";
        this.checkBoxOption.UseVisualStyleBackColor = true;
        this.checkBoxOption.CheckedChanged += new System.EventHandler(this.checkBoxOption_CheckedChanged);

        this.panelProgess.BackColor = System.Drawing.SystemColors.Window;
        this.panelProgess.Controls.Add(this.labelProgress);
        this.panelProgess.Controls.Add(this.progressBar);
        this.panelProgess.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.panelProgess.Location = new System.Drawing.Point(10, 280);
        this.panelProgess.Name = "panelProgess";
        this.panelProgess.Size = new System.Drawing.Size(587, 60);
        this.panelProgess.TabIndex = 13;

        this.labelProgress.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.labelProgress.BackColor = System.Drawing.Color.White;
        this.labelProgress.Location = new System.Drawing.Point(10, 10);
        this.labelProgress.Name = "labelProgress";
        this.labelProgress.Size = new System.Drawing.Size(567, 13);
        this.labelProgress.TabIndex = 8;
        this.labelProgress.Text = "Download progress";
        this.labelProgress.TextAlign = System.Drawing.ContentAlignment.TopCenter;

        this.progressBar.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.progressBar.Location = new System.Drawing.Point(10, 30);
        this.progressBar.Name = "progressBar";
        this.progressBar.Size = new System.Drawing.Size(567, 15);
        this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
        this.progressBar.TabIndex = 7;
        this.progressBar.Value = 50;

        this.labelFennedorAddinDescription.Dock = System.Windows.Forms.DockStyle.Top;
        this.labelFennedorAddinDescription.Location = new System.Drawing.Point(10, 10);
        this.labelFennedorAddinDescription.Name = "labelFennedorAddinDescription";
        this.labelFennedorAddinDescription.Size = new System.Drawing.Size(587, 150);
        this.labelFennedorAddinDescription.TabIndex = 11;
        this.labelFennedorAddinDescription.Text = "FENNEDOR Outlook Addin";

        this.label2.AutoSize = true;
        this.label2.Enabled = false;
        this.label2.Location = new System.Drawing.Point(10, 170);
        this.label2.Name = "label2";
        this.label2.Size = new System.Drawing.Size(144, 13);
        this.label2.TabIndex = 2;
        this.label2.Text = "FENNEDOR Outlook Addin";

        this.labelOutlookAddinVersion.AutoSize = true;
        this.labelOutlookAddinVersion.Enabled = false;
        this.labelOutlookAddinVersion.Location = new System.Drawing.Point(10, 190);
        this.labelOutlookAddinVersion.Name = "labelOutlookAddinVersion";
        this.labelOutlookAddinVersion.Size = new System.Drawing.Size(24, 13);
        this.labelOutlookAddinVersion.TabIndex = 4;
        this.labelOutlookAddinVersion.Text = "n/a";

        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.panelFennedorAddin);
        this.Name = "FennedorOutlookAddinControl";
        this.Size = new System.Drawing.Size(607, 350);
        this.panelFennedorAddin.ResumeLayout(false);
        this.panelFennedorAddin.PerformLayout();
        this.panelProgess.ResumeLayout(false);
        this.ResumeLayout(false);
    }

    private System.ComponentModel.IContainer? components = null;
    private System.Windows.Forms.Panel panelFennedorAddin;
    private System.Windows.Forms.Label labelFennedorAddinDescription;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Label labelOutlookAddinVersion;
    private System.Windows.Forms.Panel panelProgess;
    private System.Windows.Forms.Label labelProgress;
    private System.Windows.Forms.ProgressBar progressBar;
    private System.Windows.Forms.CheckBox checkBoxOption;
}
