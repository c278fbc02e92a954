// Stand-in for Add-in Express for IE, the commercial library that hosts the add-on's module and
// menus in Internet Explorer. It holds the members the add-on calls, and the host-side calls that
// the browser stand-in (stubs/IEHost) makes: register a module, hand it a page and raise its events.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;

namespace AddinExpress.IE
{
    public delegate void ADXIEDocumentComplete_EventHandler(object pDisp, string url);

    public delegate void ADXIEDownloadComplete_EventHandler();

    public delegate void ADXIEDocumentComplete2_EventHandler(object pDisp, string url, bool rootDocLoaded);

    public delegate void ADXIEMenuItemClick_EventHandler(object sender, object htmlElement);

    public enum ADXIEBuiltInMenus
    {
        ieMenuTools
    }

    public class ADXIEModule : Component, IWin32Window
    {
        // The browser's list of add-ons under HKCU: a subkey a module, named by its GUID.
        public const string ModulesKey = "Software\\Microsoft\\Windows\\CurrentVersion\\Explorer\\Browser Helper Objects";

        public bool HandleShortcuts { get; set; }
        public bool LoadInMainProcess { get; set; }
        public string ModuleName { get; set; }
        public object IEObj { get; private set; }
        public object HTMLDocumentObj { get; private set; }

        IntPtr IWin32Window.Handle
        {
            get { return IntPtr.Zero; }
        }

        public event ADXIEDocumentComplete_EventHandler DocumentComplete;
        public event ADXIEDownloadComplete_EventHandler DownloadComplete;
        public event ADXIEDocumentComplete2_EventHandler DocumentComplete2;

        public virtual IContainer GetContainer()
        {
            return null;
        }

        // The browser hands the module its objects for a page, then raises the page's events.
        public void LoadPage(object ieObj, object htmlDocument, string url)
        {
            IEObj = ieObj;
            HTMLDocumentObj = htmlDocument;
            DocumentComplete?.Invoke(ieObj, url);
            DownloadComplete?.Invoke();
            DocumentComplete2?.Invoke(ieObj, url, true);
        }

        public static void RegisterIEModuleInternal(Type t)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(ModulesKey + "\\" + t.GUID.ToString("B")))
            {
                key.SetValue("Class", t.FullName);
                key.SetValue("CodeBase", t.Assembly.Location);
            }
        }

        public static void UnregisterIEModuleInternal(Type t)
        {
            Registry.CurrentUser.DeleteSubKeyTree(ModulesKey + "\\" + t.GUID.ToString("B"), false);
        }
    }

    public class ADXIEMainMenu : Component
    {
        public ADXIEMainMenu(IContainer container)
        {
            container.Add(this);
        }

        public List<ADXIEMainMenuItem> Items { get; } = new List<ADXIEMainMenuItem>();

        public event EventHandler OnCreateMenu;

        // Raised by the browser when it builds its menus.
        public void CreateMenu()
        {
            OnCreateMenu?.Invoke(this, EventArgs.Empty);
        }
    }

    public class ADXIEMainMenuItem : Component
    {
        public ADXIEMainMenuItem(IContainer container)
        {
            container.Add(this);
        }

        public ADXIEBuiltInMenus BuiltInMenu { get; set; }
        public List<ADXIEMenuItem> Items { get; } = new List<ADXIEMenuItem>();
    }

    public class ADXIEMenuItem : Component
    {
        public ADXIEMenuItem(IContainer container)
        {
            container.Add(this);
        }

        public string Caption { get; set; }
        public ImageList ImageList { get; set; }
        public List<ADXIEMenuItem> Items { get; set; }

        public event ADXIEMenuItemClick_EventHandler OnClick;

        // Raised by the browser when the user picks the item.
        public void Click()
        {
            OnClick?.Invoke(this, null);
        }
    }

    public class ADXIECommandDispatcher
    {
    }

    public class ADXIEContextMenuCommandDispatcher
    {
    }
}
