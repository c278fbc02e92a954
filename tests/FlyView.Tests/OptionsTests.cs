using System.Windows.Forms;
using AlteLix.FlyView;
using Xunit;

namespace FlyView.Tests
{
    public class OptionsTests : RegistryTest
    {
        private static Control Find(Form form, string name)
        {
            return form.Controls.Find(name, true)[0];
        }

        [Fact]
        public void OkSavesWhatWasTyped()
        {
            using (var form = new frmOptions())
            {
                form.Show();
                ((CheckBox)Find(form, "chkEnabled")).Checked = false;
                Find(form, "title").Text = "Team view";
                Find(form, "fileTypes").Text = "\"docx\"\r\n\r\n  pdf";
                ((Button)Find(form, "btnOK")).PerformClick();
            }

            var config = new Config();
            config.Load();
            Assert.False(config.ieEnabled);
            Assert.Equal("Team view", config.m_values["title"]);
            Assert.Equal("docx\r\npdf\r\n", config.m_values["fileTypes"]);
        }

        [Fact]
        public void CancelSavesNothing()
        {
            using (var form = new frmOptions())
            {
                form.Show();
                Find(form, "title").Text = "Team view";
                ((Button)Find(form, "btnCancel")).PerformClick();
            }

            Assert.Null(Config.GetSettings("title", null));
        }

        [Fact]
        public void StoredSettingsOverrideTheManifest()
        {
            var config = new Config();
            config.Load();
            Assert.True(config.ieEnabled);
            Assert.Equal("docx\r\nxlsx\r\npdf", config.m_values["fileTypes"]);

            Config.SaveSetting("ieEnabled", "0");
            Config.SaveSetting("title", "Stored");
            config = new Config();
            config.Load();
            Assert.False(config.ieEnabled);
            Assert.Equal("Stored", config.m_values["title"]);
        }
    }
}
