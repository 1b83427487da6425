using System.Windows;

namespace ValroVo.App.Views.Base
{
    /// <summary>
    /// Base of the app's windows.
    /// </summary>
    public class WindowBase : Window
    {
    }
}
