using System.Windows;
using System.Windows.Controls;

namespace ZenroLix.Palette.Example
{
    public partial class MainWindow : Window
    {
        private int contentCount = 0;

        public MainWindow()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Set after loading, so that the strings follow one another instead of showing only the first.
            ArrayCard.Array = new[] { "HELLO", "PALETTE", "FLIP" };
        }

        private void AddOne_Click(object sender, RoutedEventArgs e)
        {
            NumericCard.Value = (NumericCard.Value + 1) % 10;
        }

        private void NewContent_Click(object sender, RoutedEventArgs e)
        {
            ContentCard.Content = new TextBlock { Text = (++contentCount).ToString() };
        }
    }
}
