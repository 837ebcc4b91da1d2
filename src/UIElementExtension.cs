using System.Windows;
using System.Xml;
using System.Windows.Markup;
using System.IO;

namespace ZenroLix.Palette
{
    /// <summary>
    /// Our generic extension
    /// </summary>
    public static class UIElementExtension
    {
        /// <summary>
        /// Universal clone element using XamlWriter , XmlReader
        /// </summary>
        /// <param name="orig"></param>
        /// <returns></returns>
        public static UIElement? CloneElement(this UIElement orig)
        {
            // A null receiver gives null instead of throwing.
            if (orig == null)
                return null;

            // This clones by saving to XAML and parsing it again. Bindings and event handlers are
            // not carried over to the copy.
            string xaml = XamlWriter.Save(orig);
            StringReader stringReader = new StringReader(xaml);
            XmlReader xmlReader = XmlReader.Create(stringReader, new XmlReaderSettings());
            return (UIElement)XamlReader.Load(xmlReader);
        }
    }
}
