using System.Windows.Controls;

namespace Common.Controls
{
    public class HeaderButton : Button
    {
    }
}
