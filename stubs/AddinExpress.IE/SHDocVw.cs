// Stand-in for the browser's WebBrowser object (the SHDocVw interop type), which only exists
// inside Internet Explorer. The add-on calls none of its members.
namespace Interop.SHDocVw
{
    public class WebBrowser
    {
    }
}
