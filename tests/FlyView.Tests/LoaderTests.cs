using System.IO;
using AddinExpress.IE;
using AlteLix.FlyView;
using Interop.SHDocVw;
using Microsoft.Win32;
using mshtml;
using Xunit;

namespace FlyView.Tests
{
    public class LoaderTests : RegistryTest
    {
        private const string SharePointPage = "<html><head><script>var _spPageContextInfo = {};</script></head><body></body></html>";
        private const string Marker = "var AltelixFlyViewForSharePoint=1;";

        // Loads the page into a module as the browser does, and returns the page's HTML.
        private static string Browse(string url, string html, int downloads = 1)
        {
            var doc = new HTMLDocument(html, url);
            var module = new IEModule();
            for (int i = 0; i < downloads; i++)
            {
                module.LoadPage(new WebBrowser(), doc, url);
            }
            return doc.documentElement.outerHTML;
        }

        private static int Count(string text, string part)
        {
            return text.Split(new[] { part }, System.StringSplitOptions.None).Length - 1;
        }

        [Fact]
        public void SharePointPageIsInjectedOnce()
        {
            string html = Browse("http://intranet/sites/team/default.aspx", SharePointPage, 2);

            Assert.Equal(1, Count(html, Marker));
            Assert.Equal(1, Count(html, "var FlyView = {"));
            Assert.Contains("title: \"FlyView\"", html);
            Assert.Contains("fileTypes: \"docx\\r\\nxlsx\\r\\npdf\"", html);
            Assert.Contains("icon: \"data:image/png;base64,iVBOR", html);
        }

        [Theory]
        [InlineData("http://intranet/sites/team/default.aspx", "<html><head><script>var x = 1;</script></head></html>")]
        [InlineData("http://intranet/sites/team/script.js", SharePointPage)]
        public void OtherPagesAreLeftAlone(string url, string html)
        {
            Assert.Equal(html, Browse(url, html));
        }

        [Fact]
        public void DisabledInjectsNothing()
        {
            Config.SaveSetting("ieEnabled", "0");

            Assert.Equal(SharePointPage, Browse("http://intranet/sites/team/default.aspx", SharePointPage));
        }

        [Fact]
        public void PathWithNoExtensionIsInjected()
        {
            Assert.Contains(Marker, Browse("http://intranet/sites/team/", SharePointPage));
        }

        [Fact]
        public void GetTokensFindsLeadingAndTouchingTokens()
        {
            Assert.Equal(new[] { "a", "b" }, FlyViewLoader.GetTokens("{{config:a}}{{config:b}} c", "config"));
        }

        [Fact]
        public void ExternalFilesReplaceEmbeddedOnes()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(folder, "js"));
            Directory.CreateDirectory(Path.Combine(folder, "img"));
            File.WriteAllText(Path.Combine(folder, "addin.js"), "edited('{{config:title}}', '{{image:img/icon.png}}');");
            File.WriteAllText(Path.Combine(folder, "js", "flyview.js"), "external();");
            File.WriteAllBytes(Path.Combine(folder, "img", "icon.png"), new byte[] { 1, 2, 3 });
            Config.SaveSetting("ieUseExternalFiles", "1");
            Config.SaveSetting("iePathToExternalFiles", folder);
            try
            {
                string html = Browse("http://intranet/default.aspx", SharePointPage);

                Assert.Contains("<script>external();</script>", html);
                Assert.Contains("edited('FlyView', 'data:image/png;base64,AQID');", html);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void RegisterAddsAndUnregisterRemovesTheModuleKey()
        {
            string key = ADXIEModule.ModulesKey + "\\{6CCD6ED6-855B-4CC6-9850-3C10DA325999}";

            IEModule.RegisterIEModule(typeof(IEModule));
            using (RegistryKey module = Registry.CurrentUser.OpenSubKey(key))
            {
                Assert.Equal("AlteLix.FlyView.IEModule", module.GetValue("Class"));
            }

            IEModule.UnregisterIEModule(typeof(IEModule));
            Assert.Null(Registry.CurrentUser.OpenSubKey(key));
        }
    }
}
