/*
 * Starting from MainViewModel, walks MainWindow's XAML and resolves every DataContext and
 * {Binding} path against view-model types by reflection, following custom elements into the view
 * files they name. Unresolved bindings are collected, and the test fails if any exist. It also
 * fails if any MvxViewModel-typed property of MainViewModel is never bound as some element's
 * DataContext.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using MvvmCross.Core.ViewModels;
using Quint4Configurator.ViewModel;
using Xunit;

namespace Quint4Configurator.Tests
{
    /// <summary>
    /// The window's XAML (copied to Xaml/ beside the tests) against the view models it shows.
    /// </summary>
    public class WindowTests
    {
        [Fact]
        public void EveryScreenIsPlacedAndEveryBindingResolves()
        {
            // Views are keyed by the last dotted segment of x:Class. Two files with the same class
            // name make ToDictionary throw, and a file without x:Class throws on the null
            // attribute.
            var views = Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Xaml"), "*.xaml", SearchOption.AllDirectories)
                .Select(XDocument.Load).ToDictionary(d => d.Root.Attribute(XNamespace.Get("http://schemas.microsoft.com/winfx/2006/xaml") + "Class").Value.Split('.').Last());
            var broken = new List<string>();
            Check(views["MainWindow"].Root, typeof(MainViewModel), views, broken);

            Assert.True(broken.Count == 0, string.Join(Environment.NewLine, broken));
            // The match is exact text, so a DataContext written "{Binding  Settings}" or with
            // extra options counts as not placed.
            var placed = views["MainWindow"].Root.Descendants().Select(e => (string)e.Attribute("DataContext")).ToList();
            Assert.All(typeof(MainViewModel).GetProperties().Where(p => typeof(MvxViewModel).IsAssignableFrom(p.PropertyType)),
                p => Assert.Contains("{Binding " + p.Name + "}", placed));
        }

        /// <summary>
        /// An element's DataContext binds in its parent's context and sets the context of its
        /// other bindings, its children and the view it places.
        /// </summary>
        private static void Check(XElement element, Type context, Dictionary<string, XDocument> views, List<string> broken)
        {
            var dataContext = element.Attribute("DataContext");
            if (dataContext != null)
                context = Resolve(context, dataContext.Value, broken);
            foreach (var attribute in element.Attributes().Where(a => a != dataContext && a.Value.StartsWith("{Binding")))
                Resolve(context, attribute.Value, broken);
            XDocument view;
            // Only CLR-namespace elements whose local name matches a loaded view are expanded,
            // checked in the context in force at that element.
            if (element.Name.NamespaceName.StartsWith("clr-namespace:") && views.TryGetValue(element.Name.LocalName, out view))
                Check(view.Root, context, views, broken);
            foreach (var child in element.Elements())
                Check(child, context, views, broken);
        }

        private static Type Resolve(Type context, string binding, List<string> broken)
        {
            // The regex takes the dotted path after "{Binding ", so "{Binding Device.Name,
            // Mode=TwoWay}" walks Device, then Name, on each step's property type.
            foreach (string name in Regex.Match(binding, @"^\{Binding ([\w.]+)").Groups[1].Value.Split('.'))
            {
                var property = context == null ? null : context.GetProperty(name);
                if (property == null)
                {
                    broken.Add(context + ": " + binding);
                    return null;
                }
                context = property.PropertyType;
            }
            return context;
        }
    }
}
