/*
 * Declares an empty Control subclass adding no members of its own.
 */
using System.Windows.Controls;

namespace ZenroLix.Palette
{
    public class Pal : Control
    {

    }
}
