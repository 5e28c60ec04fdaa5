/*
 * Runs a multi-page installer wizard in which one page control is shown at a time, and Next both
 * performs the current page's work and moves on. When the form first appears, it reads from the
 * registry which optional components are present so their pages can be skipped. Each Next click
 * disables both buttons, awaits the current step and then advances. Cancel asks for confirmation
 * until the last page, where it becomes Close and may launch the installed application. Page order
 * follows the numeric order of InstallerSteps, since steps advance by adding one.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Fennedor.Desktop.Installer
{
    public partial class MainForm : Form
    {
        #region fields

        /// <summary>
        /// Starts at the zero value of InstallerSteps. The first PrepareNextStep call moves it to
        /// the member numbered one, which is the first page shown.
        /// </summary>
        InstallerSteps _currentStep;
        /// <summary>
        /// Both flags are set once in MainForm_Shown from non-empty registry version strings. When
        /// a flag is false, PrepareNextStep skips the matching page, so both must be set before the
        /// first advance.
        /// </summary>
        bool _fennedorOutlookAddinInstalled;
        bool _fennedorWindowsInstalled;

        #endregion

        #region ctor

        public MainForm()
        {
            InitializeComponent();
        }

        #endregion

        #region event handler

        private void MainForm_Shown(object sender, EventArgs e)
        {
            _fennedorOutlookAddinInstalled = !string.IsNullOrEmpty(WindowsRegistry.GetFennedorOutlookAddinVersion());
            _fennedorWindowsInstalled = !string.IsNullOrEmpty(WindowsRegistry.GetFennedorWindowsVersion());

            // Must follow the two registry reads, because PrepareNextStep uses them to decide
            // which pages to skip.
            PrepareNextStep();
        }

        /// <summary>
        /// This is async void because it is an event handler. No caller can observe the task, so
        /// every failure has to be caught here.
        /// </summary>
        private async void btnNext_Click(object sender, EventArgs e)
        {
            try
            {
                // Both buttons stay disabled while the step runs. This stops a second click from
                // starting the same work twice and keeps the form from closing mid-step.
                btnNext.Enabled = false;
                btnClose.Enabled = false;
                await ExecuteCurrentStep();
                // Skipped when ExecuteCurrentStep throws, so after an error the same page stays
                // and Next retries it.
                PrepareNextStep();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, I18n.GetText("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Install and uninstall steps clear TopMost so external setup windows can appear
                // in front. It is restored here whether the step succeeded or failed.
                TopMost = true;
                btnNext.Enabled = true;
                // On the last page only the Close button remains, since there is no further step
                // to run.
                btnNext.Visible = _currentStep != InstallerSteps.Finished;
                btnClose.Enabled = true;
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            if (_currentStep != InstallerSteps.Finished)
            {
                // Button2 makes No the default, so pressing Enter does not abort the installer by
                // accident.
                var result = MessageBox.Show(I18n.GetText("TheInstallerHasNotFinishedConfirmation"), I18n.GetText("Confirm"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                if (result != DialogResult.Yes)
                {
                    return;
                }
            }

            // Only a close from the finished page starts the application, unless the user unticked it.
            if (_currentStep == InstallerSteps.Finished && finishedControl.StartApplication)
            {
                StartApplication();
            }

            Close();
        }

        #endregion

        #region private methods

        /// <summary>
        /// Builds the executable path under the per-user local application data folder, in Programs
        /// and then the application's folder. It uses that folder as the working directory so
        /// relative files resolve from there. A start failure is shown, but btnClose_Click still
        /// closes the form afterwards.
        /// </summary>
        private void StartApplication()
        {
            try
            {
                string appDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

                string baseDir = Path.Combine(appDataFolder, "Programs", "fennedor-desktop");

                string exePath = Path.Combine(baseDir, "FENNEDOR Desktop.exe");

                ProcessStartInfo startInfo = new ProcessStartInfo
                {
                    WorkingDirectory = baseDir,
                    FileName = exePath
                };

                Process.Start(startInfo);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, I18n.GetText("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// When _currentStep is one of the four page steps, exactly one page control is visible.
        /// The add-in and Windows pages refresh their status each time they are shown.
        /// </summary>
        private void ShowCurrentStep()
        {
            fennedorDesktopControl.Visible = (_currentStep == InstallerSteps.FennedorDesktop);
            fennedorOutlookAddinControl.Visible = (_currentStep == InstallerSteps.FennedorAddin);
            fennedorWindowsControl.Visible = (_currentStep == InstallerSteps.FennedorWindows);
            finishedControl.Visible = (_currentStep == InstallerSteps.Finished);

            switch (_currentStep)
            {
                case InstallerSteps.FennedorAddin:
                    fennedorOutlookAddinControl.RefreshStatus();
                    break;
                case InstallerSteps.FennedorWindows:
                    fennedorWindowsControl.RefreshStatus();
                    break;
            }
        }

        /// <summary>
        /// Performs the work of the page being left. A None task, or the Finished step, does
        /// nothing, so Next simply advances. Failures surface as exceptions to btnNext_Click.
        /// </summary>
        private async Task ExecuteCurrentStep()
        {
            switch (_currentStep)
            {
                case InstallerSteps.FennedorDesktop:
                    await InstallFennedorDesktop();
                    break;
                case InstallerSteps.FennedorAddin:
                    switch (fennedorOutlookAddinControl.OutlookAddinTask)
                    {
                        case FennedorOutlookAddinTask.None:
                            break;
                        case FennedorOutlookAddinTask.Install:
                        case FennedorOutlookAddinTask.Update:
                            await InstallFennedorOutlookAddin();
                            break;
                        case FennedorOutlookAddinTask.Uninstall:
                            await UninstallFennedorOutlookAddin();
                            break;
                    }
                    break;
                case InstallerSteps.FennedorWindows:
                    switch (fennedorWindowsControl.FennedorWindowsTask)
                    {
                        case FennedorWindowsTask.None:
                            break;
                        case FennedorWindowsTask.Uninstall:
                            await UninstallFennedorWindows();
                            break;
                    }
                    break;
            }
        }

        private void PrepareNextStep()
        {
            // If the member after the current one is FennedorAddin and the add-in is absent, the
            // step moves one further. The Windows check runs after that, so landing on
            // FennedorWindows through the add-in skip is checked too.
            _currentStep = (InstallerSteps)((int)_currentStep + 1);

            if (_currentStep == InstallerSteps.FennedorAddin && !_fennedorOutlookAddinInstalled)
            {
                _currentStep = (InstallerSteps)((int)_currentStep + 1);
            }

            if (_currentStep == InstallerSteps.FennedorWindows && !_fennedorWindowsInstalled)
            {
                _currentStep = (InstallerSteps)((int)_currentStep + 1);
            }

            // ShowCurrentStep runs first so the newly visible page refreshes its status before
            // UpdateNextButton reads its selected task.
            ShowCurrentStep();

            UpdateNextButton();

            // The same button cancels during the wizard and closes on the last page;
            // btnClose_Click uses the same Finished test to decide whether to confirm.
            btnClose.Text = (_currentStep == InstallerSteps.Finished) ? I18n.GetText("Close") : I18n.GetText("Cancel");
        }

        /// <summary>
        /// Labels Next with the action it will perform. The add-in task-changed event also calls
        /// this, so the label follows the user's choice. The desktop page always says Install, and
        /// any other step keeps the previous text.
        /// </summary>
        private void UpdateNextButton()
        {
            switch (_currentStep)
            {
                case InstallerSteps.FennedorDesktop:
                    btnNext.Text = I18n.GetText("Install");
                    break;
                case InstallerSteps.FennedorAddin:
                    switch (fennedorOutlookAddinControl.OutlookAddinTask)
                    {
                        case FennedorOutlookAddinTask.None:
                            btnNext.Text = I18n.GetText("Continue");
                            break;
                        case FennedorOutlookAddinTask.Install:
                            btnNext.Text = I18n.GetText("Install");
                            break;
                        case FennedorOutlookAddinTask.Update:
                            btnNext.Text = I18n.GetText("Update");
                            break;
                        case FennedorOutlookAddinTask.Uninstall:
                            btnNext.Text = I18n.GetText("Uninstall");
                            break;
                    }
                    break;
                case InstallerSteps.FennedorWindows:
                    switch (fennedorWindowsControl.FennedorWindowsTask)
                    {
                        case FennedorWindowsTask.None:
                            btnNext.Text = I18n.GetText("Continue");
                            break;
                        case FennedorWindowsTask.Uninstall:
                            btnNext.Text = I18n.GetText("Uninstall");
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// The download must finish before the setup runs. A non-zero InstallSetup result becomes
        /// an exception; for example, 2 gives "Error [2] while installing ...". btnNext_Click shows
        /// that message and stays on this page.
        /// </summary>
        private async Task InstallFennedorDesktop()
        {
            // download installer
            await fennedorDesktopControl.DownloadSetup();

            // install desktop application
            TopMost = false;
            var result = await fennedorDesktopControl.InstallSetup();
            if (result != 0)
            {
                throw new Exception(string.Format("Error [{0}] while installing {1}", result, "FENNEDOR Desktop"));
            }
        }

        private void fennedorOutlookAddinControl_OutlookAddinTaskChanged(object sender, EventArgs e)
        {
            // update next button text dependend on selected task
            UpdateNextButton();
        }

        /// <summary>
        /// Follows the same download-then-run sequence as the desktop install and serves both the
        /// Install and Update tasks.
        /// </summary>
        private async Task InstallFennedorOutlookAddin()
        {
            // download installer
            await fennedorOutlookAddinControl.DownloadSetup();

            // install outlook addin
            TopMost = false;
            var result = await fennedorOutlookAddinControl.InstallSetup();
            if (result != 0)
            {
                throw new Exception(string.Format("Error [{0}] while installing {1}", result, "FENNEDOR Outlook Addin"));
            }
        }

        /// <summary>
        /// Needs no download; the control's Uninstall result is checked the same way as an install
        /// result.
        /// </summary>
        private async Task UninstallFennedorOutlookAddin()
        {
            // uninstall outlook addin
            TopMost = false;
            var result = await fennedorOutlookAddinControl.Uninstall();
            if (result != 0)
            {
                throw new Exception(string.Format("Error [{0}] while uninstalling {1}", result, "FENNEDOR Outlook Addin"));
            }
        }

        /// <summary>
        /// Like the add-in uninstall, a non-zero result becomes an exception that keeps the user on
        /// this page.
        /// </summary>
        private async Task UninstallFennedorWindows()
        {
            // uninstall windows application
            TopMost = false;
            var result = await fennedorWindowsControl.Uninstall();
            if (result != 0)
            {
                throw new Exception(string.Format("Error [{0}] while uninstalling {1}", result, "FENNEDOR for Windows"));
            }
        }

        #endregion
    }

}
