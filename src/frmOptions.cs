using System;
using System.Windows.Forms;
using System.Xml.Linq;

namespace AlteLix.FlyView
{
    public partial class frmOptions : Form
    {
        private Config m_config = new Config();

        public frmOptions()
        {
            InitializeComponent();

            m_config.Load();
            chkEnabled.Checked = m_config.ieEnabled;
            chkUseExternalFiles.Checked = m_config.ieUseExternalFiles;
            txtPathToExternalFiles.Text = m_config.iePathToExternalFiles;

            // Each manifest setting gets a label and a text box named after the setting.
            foreach (XElement xprop in m_config.GetConfigProperties())
            {
                string name = xprop.Element("name").Value;
                bool multiline = xprop.Element("type").Value == "multiline";
                pnlProperties.Controls.Add(new Label { Text = name, AutoSize = true });
                pnlProperties.Controls.Add(new TextBox
                {
                    Name = name,
                    Text = m_config.m_values[name],
                    Multiline = multiline,
                    ScrollBars = multiline ? ScrollBars.Vertical : ScrollBars.None,
                    Size = new System.Drawing.Size(370, multiline ? 80 : 20)
                });
            }

            string license;
            License.ReadLicense(out license);
            lblLicense.Text = license;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            m_config.ieEnabled = chkEnabled.Checked;
            m_config.ieUseExternalFiles = chkUseExternalFiles.Checked;
            m_config.iePathToExternalFiles = txtPathToExternalFiles.Text;
            foreach (XElement xprop in m_config.GetConfigProperties())
            {
                string name = xprop.Element("name").Value;
                string value = pnlProperties.Controls[name].Text;
                if (xprop.Element("type").Value == "multiline")
                {
                    value = m_config.validateListOfLines(value);
                }
                m_config.m_values[name] = value;
            }
            m_config.Validate();
            m_config.Save();

            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
