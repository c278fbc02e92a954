using System;
using AddinExpress.IE;
using AlteLix.FlyView;
using Microsoft.Win32;
using Xunit;

// The tests share the user's registry, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FlyView.Tests
{
    // Removes the registry keys the tests write, before and after each test.
    public abstract class RegistryTest : IDisposable
    {
        protected RegistryTest()
        {
            Dispose();
        }

        public void Dispose()
        {
            Registry.CurrentUser.DeleteSubKeyTree(Config.REGISTRYKEY, false);
            ADXIEModule.UnregisterIEModuleInternal(typeof(IEModule));
        }
    }
}
