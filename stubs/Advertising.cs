// Stand-in for the Microsoft Advertising SDK's banner: the host shows it as an [ad] line; no ad is fetched.
using System.Windows.Controls;

namespace Microsoft.Advertising.Mobile.UI
{
    public class AdControl : Control
    {
    }
}
