using System.Windows;

namespace ZenroLix.Palette.Example
{
    public partial class App : Application
    {
    }
}
