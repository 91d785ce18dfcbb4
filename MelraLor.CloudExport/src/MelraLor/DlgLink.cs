using System;
using System.Windows.Forms;

namespace MelraLor
{
    /// <summary>
    /// Shows the link at which the uploaded model can be opened.
    /// </summary>
    internal partial class DlgLink : Form
    {
        /// <summary>
        /// Used by MessagePoolCloudExport to read the default texts.
        /// </summary>
        public DlgLink()
        {
            InitializeComponent();
        }

        public DlgLink(string url) : this()
        {
            textBoxLink.Text = url;
        }

        private void DlgLink_Load(object sender, EventArgs e)
        {
            MessagePoolBase.TranslateForm(this);
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
