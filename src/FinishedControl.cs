/*
 * Last wizard page: its description, link and checkbox texts come from localized resources.
 * Clicking the link passes a fixed web address to Process.Start.
 */
using System.Diagnostics;
using System.Windows.Forms;

namespace Fennedor.Desktop.Installer
{
    public partial class FinishedControl : UserControl
    {
        /// <summary>
        /// MainForm reads this when closing from the last page; the designer ticks the box by
        /// default.
        /// </summary>
        public bool StartApplication => checkBoxRunApplication.Checked;

        public FinishedControl()
        {
            InitializeComponent();

            labelFinishedDescription.Text = I18n.GetText("FinishedDescription");
            linkLabelFennedorDesktop.Text = I18n.GetText("FennedorDesktopLinkDescription");
            checkBoxRunApplication.Text = I18n.GetText("StartFENNEDORDesktopNow");
        }

        private void linkLabelFennedorDesktop_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("https://www.product-home.example");
        }
    }
}
