// Stand-in for the XAML parser behind Application.LoadComponent and page navigation: it builds the
// elements of a XAML file embedded in the app's assembly (or the one that a /Name;component/ URI names).
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace StandIn
{
    internal static class Xaml
    {
        private const string Presentation = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";
        private static readonly XName ClassName = XName.Get("Class", "http://schemas.microsoft.com/winfx/2006/xaml");

        internal static XElement Read(Uri uri)
        {
            string path = uri.OriginalString.TrimStart('/');
            Assembly assembly = Application.Current.GetType().Assembly;
            int component = path.IndexOf(";component/", StringComparison.Ordinal);
            if (component >= 0)
            {
                assembly = Assembly.Load(path.Substring(0, component));
                path = path.Substring(component + ";component/".Length);
            }
            var stream = assembly.GetManifestResourceStream(path);
            return stream == null ? null : XElement.Load(stream);
        }

        internal static Type PageType(Uri uri)
        {
            string name = (string)Read(uri)?.Attribute(ClassName);
            return name == null ? null : FindType(name);
        }

        /// <summary>The root element describes the component itself; its events go to the component's methods.</summary>
        internal static void Load(object component, Uri uri)
        {
            Fill(component, Read(uri), component);
        }

        private static void Fill(object target, XElement element, object root)
        {
            // Unlike the Silverlight XAML parser, there are no markup extensions, styles or
            // resources: an attribute either names a handler method on the root, or is a literal
            // string parsed as an enum or converted to the property's type.
            foreach (var attribute in element.Attributes().Where(a => !a.IsNamespaceDeclaration && a.Name != ClassName))
            {
                string name = attribute.Name.LocalName;
                var eventInfo = target.GetType().GetEvent(name);
                if (eventInfo != null)
                {
                    var handler = root.GetType().GetMethod(attribute.Value, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    eventInfo.AddEventHandler(target, Delegate.CreateDelegate(eventInfo.EventHandlerType, root, handler));
                    continue;
                }
                var property = target.GetType().GetProperty(name);
                Type type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                property.SetValue(target, type.IsEnum ? Enum.Parse(type, attribute.Value)
                    : type == typeof(object) ? attribute.Value
                    : Convert.ChangeType(attribute.Value, type, CultureInfo.InvariantCulture));
            }
            foreach (var child in element.Elements())
            {
                if (child.Name.LocalName.Contains('.'))
                {
                    // A property element such as Application.ApplicationLifetimeObjects: a list to fill.
                    var list = (IList)target.GetType().GetProperty(child.Name.LocalName.Split('.')[1]).GetValue(target);
                    foreach (var item in child.Elements())
                        list.Add(Create(item, root));
                }
                else if (target is Panel panel)
                    panel.Children.Add((UIElement)Create(child, root));
                else
                    ((ContentControl)target).Content = Create(child, root);
            }
        }

        private static object Create(XElement element, object root)
        {
            string ns = element.Name.NamespaceName;
            // The presentation namespace maps only to System.Windows.Controls, whereas in
            // Silverlight it covers several CLR namespaces, such as System.Windows.Media.
            ns = ns == Presentation ? "System.Windows.Controls" : ns.Substring("clr-namespace:".Length).Split(';')[0];
            object created = Activator.CreateInstance(FindType(ns + "." + element.Name.LocalName));
            Fill(created, element, root);
            return created;
        }

        private static Type FindType(string fullName)
        {
            return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(fullName)).FirstOrDefault(t => t != null);
        }
    }
}
