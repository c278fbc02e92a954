using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using AddinExpress.IE;
using mshtml;
using AlteLix.FlyView;
using System.ComponentModel.Design;

namespace AlteLix.FlyView
{
    #region Add-in Express automatic code

    // Required by Add-in Express - do not modify
    // the methods within this region

    [System.Runtime.InteropServices.GuidAttribute("6CCD6ED6-855B-4CC6-9850-3C10DA325999")]

    [ComVisible(true)]
    public class IEModule : AddinExpress.IE.ADXIEModule
    {
        private AddinExpress.IE.ADXIEMainMenu adxieMainMenu1;
        private AddinExpress.IE.ADXIEMainMenuItem adxieMainMenuItem1;
        private System.Windows.Forms.ImageList imageList1;
        private AddinExpress.IE.ADXIEMenuItem adxieMenuItem1;
        private System.ComponentModel.IContainer components;
		public IEModule()
		{
			try
			{
				// A failure here is swallowed, so the module still loads but without the Tools
				// menu item or image list.
				InitializeComponent();
			}
			catch
			{
			}
		}
    /// <summary>
    /// Designer constructor; the container owns this module and disposes it with its other
    /// components.
    /// </summary>
    public IEModule(IContainer container)
		{
			try
			{
				///
				/// Required for Windows.Forms Class Composition Designer support
				///
				container.Add(this);

				InitializeComponent();
			}
			catch
			{
			}
		}

        #region Add-in Express automatic code
        // Required by Add-in Express - do not modify
        // the methods within this region

        // the following method keeps changes you make in the
        // MS Visual Studio integrated designer from destroying
        // the contents of the add-in module.
        // It is also used by the designer.
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IEModule));
            this.adxieMainMenu1 = new AddinExpress.IE.ADXIEMainMenu(this.components);
            this.adxieMainMenuItem1 = new AddinExpress.IE.ADXIEMainMenuItem(this.components);
            this.adxieMenuItem1 = new AddinExpress.IE.ADXIEMenuItem(this.components);
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            // 
            // adxieMainMenu1
            // 
            this.adxieMainMenu1.Items.Add(this.adxieMainMenuItem1);
            this.adxieMainMenu1.OnCreateMenu += new System.EventHandler(this.adxieMainMenu1_OnCreateMenu);
            // 
            // adxieMainMenuItem1
            // 
            this.adxieMainMenuItem1.BuiltInMenu = AddinExpress.IE.ADXIEBuiltInMenus.ieMenuTools;
            this.adxieMainMenuItem1.Items.Add(this.adxieMenuItem1);
            this.adxieMenuItem1.Caption = "FlyView";
            this.adxieMenuItem1.ImageList = this.imageList1;
            this.adxieMenuItem1.Items = null;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Black;
            this.imageList1.Images.SetKeyName(0, "icon_16x16.png");
            this.imageList1.Images.SetKeyName(1, "icon_32x32.png");
            this.imageList1.Images.SetKeyName(2, "icon_48x48.png");
            this.imageList1.Images.SetKeyName(3, "toolBarButtonIcon.ico");
            // 
            // IEModule
            // 
            this.HandleShortcuts = true;
            this.LoadInMainProcess = false;
            this.ModuleName = "AlteLix.FlyView";
            this.DocumentComplete += new AddinExpress.IE.ADXIEDocumentComplete_EventHandler(this.IEModule_DocumentComplete);
            this.DownloadComplete += new AddinExpress.IE.ADXIEDownloadComplete_EventHandler(this.IEModule_DownloadComplete);
            this.DocumentComplete2 += new AddinExpress.IE.ADXIEDocumentComplete2_EventHandler(this.IEModule_DocumentComplete2);

        }

        public override System.ComponentModel.IContainer GetContainer()
        {
            // Recreates the container if InitializeComponent threw before assigning it, so callers
            // never get null.
            if (components == null)
                components = new System.ComponentModel.Container();
            return components;
        }

        /// <summary>
        /// Called during COM registration; the base class writes the keys that make the browser
        /// load this module.
        /// </summary>
        [ComRegisterFunctionAttribute()]
        public static void RegisterIEModule(System.Type t)
        {
          ADXIEModule.RegisterIEModuleInternal(t);
        }

        [ComUnregisterFunctionAttribute()]
        public static void UnregisterIEModule(System.Type t)
        {
          ADXIEModule.UnregisterIEModuleInternal(t);
        }
        #endregion



        // The IEApp property returns the WebBrowser object that corresponds to this add-in

        public Interop.SHDocVw.WebBrowser IEApp
        {
            get
            {
                // Null when the host object is not a SHDocVw WebBrowser.
                return IEObj as Interop.SHDocVw.WebBrowser;
            }
        }

        // The HTMLDocument property returns the HTMLDocument object
        // that corresponds to the currently active page

        public mshtml.HTMLDocument HTMLDocument
        {
            get
            {
                return HTMLDocumentObj as mshtml.HTMLDocument;
            }
        }

        #endregion

        #region IE Add-in events

        // You do not have to remove these event handlers if you do not plan to use them

        // pDisp is the host object (pointer to a WebBrowser object) in which the event occurred;
        // url - a string with the URL of the currently downloaded document.

        private void IEModule_DocumentComplete(object pDisp, string url)
        {
        }

        void IEModule_DocumentComplete2(object pDisp, string url, bool rootDocLoaded)
        {
        }

        /// <summary>
        /// Runs on every download completion, so the loader must itself skip pages it has already
        /// injected into.
        /// </summary>
        private void IEModule_DownloadComplete()
        {
            try
            {
                // A fresh loader per event, so the config is re-read from the manifest and
                // registry each time and changes from the options dialog apply without a restart.
                FlyViewLoader fvl = new FlyViewLoader();
                fvl.Load(HTMLDocument);
            }
            catch
            {
            }
        }

        #endregion

        #region CustomContextMenu Command Dispatcher

        [ComVisible(true)]
        public class IECustomContextMenuCommands : ADXIEContextMenuCommandDispatcher
        {

            public IECustomContextMenuCommands()
            {
            }
        }
        #endregion

        #region CustomCommands Dispatcher

        [ComVisible(true)]
        public class IECustomCommands : ADXIECommandDispatcher
        {

            public IECustomCommands()
            {
            }

        }
        #endregion

        private void adxieMainMenu1_OnCreateMenu(object sender, EventArgs e)
		{
			try
			{
 				// The click handler is attached each time the menu is created, so a menu rebuilt
 				// more than once would open the dialog once per attachment.
 				this.adxieMenuItem1.OnClick += this.adxieMenuItem1_OnClick;
			}
			catch{}
     }

        private void adxieMenuItem1_OnClick(object sender, object htmlElement)
        {
            try
            {
                // Modal with this module as owner, and disposed when it closes; any failure to show
                // it is swallowed.
                using (var frmOpt = new frmOptions())
                {
                    frmOpt.ShowDialog(this);
                }
            }
            catch
            {
            }
        }
    }
}
