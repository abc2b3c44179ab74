// Stand-in for the Windows Phone Silverlight runtime (System.Windows): reads the views, no rendering, layout, styles or bindings.
namespace System.Windows
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Xml.Linq;

    public class Application
    {
        internal static readonly XNamespace XamlNamespace = "http://schemas.microsoft.com/winfx/2006/xaml";
        private const string PresentationNamespace = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";

        public Application()
        {
            Current = this;
        }

        public static Application Current { get; private set; }

        public FrameworkElement RootVisual { get; set; }

        /// <summary>
        /// Unlike Silverlight, which applies every attribute and nests the tree, only event
        /// attributes take effect here. Each created element is added flat to the component's
        /// Elements list, and property elements and templates create nothing.
        /// </summary>
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            Load(ReadXaml(resourceLocator), component, component);
        }

        internal static XElement ReadXaml(Uri uri)
        {
            var path = uri.OriginalString;
            var component = path.IndexOf(";component/", StringComparison.Ordinal);
            path = component >= 0 ? path.Substring(component + ";component/".Length) : path.TrimStart('/');
            var stream = Current.GetType().Assembly.GetManifestResourceStream(path);
            return stream == null ? null : XElement.Load(stream);
        }

        internal static Type FindType(string fullName)
        {
            return AppDomain.CurrentDomain.GetAssemblies().Select(assembly => assembly.GetType(fullName)).FirstOrDefault(type => type != null);
        }

        private static void Load(XElement element, object target, object component)
        {
            if (target != null)
            {
                foreach (var attribute in element.Attributes())
                {
                    var eventInfo = attribute.Name.Namespace == XNamespace.None ? target.GetType().GetEvent(attribute.Name.LocalName) : null;
                    if (eventInfo != null)
                    {
                        var method = component.GetType().GetMethod(attribute.Value, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                        eventInfo.AddEventHandler(target, method.IsStatic ? Delegate.CreateDelegate(eventInfo.EventHandlerType, method) : Delegate.CreateDelegate(eventInfo.EventHandlerType, component, method));
                    }
                }

                var root = component as FrameworkElement;
                if (root != null && target != component)
                {
                    root.Elements.Add(target);
                }
            }

            foreach (var child in element.Elements().Where(child => !child.Name.LocalName.EndsWith("Template", StringComparison.Ordinal)))
            {
                Load(child, child.Name.LocalName.Contains('.') ? null : Create(child), component);
            }
        }

        private static object Create(XElement element)
        {
            var clrNamespace = element.Name.NamespaceName.Split(';')[0].Replace("clr-namespace:", string.Empty);
            var namespaces = element.Name.NamespaceName == PresentationNamespace ? new[] { "System.Windows", "System.Windows.Controls" } : new[] { clrNamespace };
            var type = namespaces.Select(name => FindType(name + "." + element.Name.LocalName)).FirstOrDefault(found => found != null);
            if (type == null)
            {
                return null;
            }

            var created = Activator.CreateInstance(type);
            var frameworkElement = created as FrameworkElement;
            if (frameworkElement != null)
            {
                frameworkElement.Name = (string)element.Attribute(XamlNamespace + "Name");
            }

            return created;
        }
    }

    public class FrameworkElement
    {
        private readonly List<object> _elements = new List<object>();

        public string Name { get; internal set; }

        public object DataContext { get; set; }

        public IList<object> Elements
        {
            get { return _elements; }
        }

        /// <summary>
        /// Searches only this element's own Elements list, which the loader fills for the loaded
        /// component alone, while Silverlight searches the whole name scope.
        /// </summary>
        public object FindName(string name)
        {
            return _elements.OfType<FrameworkElement>().FirstOrDefault(element => element.Name == name);
        }
    }

    public class RoutedEventArgs : EventArgs
    {
    }

    public enum Visibility
    {
        Visible,
        Collapsed
    }

    public enum MessageBoxButton
    {
        OK
    }

    public enum MessageBoxResult
    {
        OK
    }

    public static class MessageBox
    {
        /// <summary>
        /// Prints the caption, then the text, and returns OK at once, where Silverlight shows a
        /// blocking dialog.
        /// </summary>
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
        {
            Console.WriteLine(caption);
            Console.WriteLine(messageBoxText);
            return MessageBoxResult.OK;
        }
    }
}

namespace System.Windows.Controls
{
    public class Grid : FrameworkElement
    {
    }

    public class Button : FrameworkElement
    {
        public event EventHandler<RoutedEventArgs> Click;

        /// <summary>
        /// Here Tap is a method that raises Click; on the phone Tap is an event and Click follows
        /// user input.
        /// </summary>
        public void Tap()
        {
            Click?.Invoke(this, new RoutedEventArgs());
        }
    }
}

namespace System.Windows.Data
{
    using System.Globalization;

    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);

        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }
}

namespace System.Windows.Navigation
{
    public class NavigationEventArgs : EventArgs
    {
    }

    public class NavigationFailedEventArgs : EventArgs
    {
    }
}
