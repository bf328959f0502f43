// Stand-in of the phone's XAML reader: builds a page's elements from its embedded XAML, joins
// named elements and event handlers to the component, and lets layout-only markup pass.
using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Markup;
using System.Xml.Linq;

namespace System.Windows
{
    internal static class XamlLoader
    {
        internal static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";

        private static readonly string[] PresentationNamespaces =
        {
            "System.Windows", "System.Windows.Controls", "System.Windows.Shapes", "System.Windows.Media.Animation"
        };

        /// <summary>The XAML embedded under its project path; no such page fails loudly.</summary>
        internal static XDocument Read(Assembly assembly, string path)
        {
            string name = assembly.GetManifestResourceNames().FirstOrDefault(n => n.Replace('\\', '/') == path);
            if (name == null) throw new InvalidOperationException("No XAML page at " + path);
            using (Stream stream = assembly.GetManifestResourceStream(name))
                return XDocument.Load(stream);
        }

        internal static void Load(object component, XDocument xaml)
        {
            var scope = component as FrameworkElement;
            Fill(component, xaml.Root, component, scope);
        }

        private static void Fill(object target, XElement element, object component, FrameworkElement scope)
        {
            foreach (XAttribute attribute in element.Attributes())
            {
                if (attribute.Name == X + "Name" && scope != null) scope.Names[attribute.Value] = target;
                if (attribute.IsNamespaceDeclaration || attribute.Name.Namespace != XNamespace.None) continue;
                string name = attribute.Name.LocalName, text = attribute.Value;
                EventInfo ev = target.GetType().GetEvent(name);
                PropertyInfo property = target.GetType().GetProperty(name);
                // Attribute values in braces, such as bindings and resource references, are left
                // unset in this stub, where a XAML parser would apply them.
                if (ev != null)
                    ev.AddEventHandler(target, Delegate.CreateDelegate(ev.EventHandlerType, component,
                        component.GetType().GetMethod(text, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)));
                else if (property != null && property.CanWrite && !text.StartsWith("{"))
                    property.SetValue(target, property.PropertyType == typeof(object) ? text
                        : TypeDescriptor.GetConverter(property.PropertyType).ConvertFromInvariantString(text));
            }

            foreach (XElement child in element.Elements())
            {
                string localName = child.Name.LocalName;
                if (localName.Contains("."))
                {
                    PropertyInfo property = target.GetType().GetProperty(localName.Substring(localName.IndexOf('.') + 1));
                    // A property element naming a property the type lacks is skipped silently
                    // here, where a XAML parser reports a parse error.
                    if (property == null) continue;
                    foreach (XElement valueElement in child.Elements())
                        Put(target, property, Create(valueElement, component, scope));
                }
                else
                {
                    var content = (ContentPropertyAttribute)Attribute.GetCustomAttribute(target.GetType(), typeof(ContentPropertyAttribute));
                    Put(target, target.GetType().GetProperty(content.Name), Create(child, component, scope));
                }
            }
        }

        private static void Put(object target, PropertyInfo property, object value)
        {
            var list = property.GetValue(target) as IList;
            if (list != null) list.Add(value);
            else property.SetValue(target, value);
        }

        private static object Create(XElement element, object component, FrameworkElement scope)
        {
            string ns = element.Name.NamespaceName;
            string[] candidates = ns.StartsWith("clr-namespace:")
                ? new[] { ns.Substring("clr-namespace:".Length).Split(';')[0] }
                : PresentationNamespaces;
            // Element types are searched only in this stub's own assembly, and any assembly named
            // after the clr-namespace is ignored.
            Type type = candidates.Select(c => typeof(XamlLoader).Assembly.GetType(c + "." + element.Name.LocalName)).FirstOrDefault(t => t != null);
            if (type == null) throw new InvalidOperationException("No element type " + element.Name);
            object created = Activator.CreateInstance(type);
            Fill(created, element, component, scope);
            return created;
        }
    }
}
