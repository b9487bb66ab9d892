// Stand-in for the Silverlight plug-in runtime: what src/ calls, plus the plug-in's own part that
// starts the application and carries clicks and calls from the page. It draws nothing.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;

namespace System.Windows
{
    public class Application
    {
        public Application() => Current = this;

        public static Application Current { get; private set; }
        public UIElement RootVisual { get; set; }
        public IList ApplicationLifetimeObjects { get; } = new List<object>();

        public event EventHandler<StartupEventArgs> Startup;
        public event EventHandler Exit;
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        internal void Start()
        {
            this.Run(() =>
            {
                this.Startup?.Invoke(this, new StartupEventArgs());
                (this.RootVisual as FrameworkElement)?.RaiseLoaded();
            });
        }

        // An escaped exception goes on to the caller unless a handler marks it Handled.
        internal void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception exception)
            {
                var e = new ApplicationUnhandledExceptionEventArgs { ExceptionObject = exception };
                this.UnhandledException?.Invoke(this, e);
                if (!e.Handled)
                {
                    throw;
                }
            }
        }

        // "/Assembly;component/File.xaml" names a file embedded under its own name.
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            string[] parts = resourceLocator.OriginalString.TrimStart('/').Split(";component/");
            var xaml = XElement.Load(Assembly.Load(parts[0]).GetManifestResourceStream(parts[1]));
            AddChildren(component, xaml, component as FrameworkElement);
        }

        /// <summary>
        /// Only element names and x:Name are read here; other attributes are ignored, so property
        /// values and event handlers set in the XAML take no effect, unlike Silverlight, which
        /// applies them when it loads the component.
        /// </summary>
        private static void AddChildren(object parent, XElement xaml, FrameworkElement root)
        {
            // Property elements such as Application.Resources hold nothing in these files.
            foreach (XElement child in xaml.Elements().Where(e => !e.Name.LocalName.Contains('.')))
            {
                string ns = child.Name.NamespaceName;
                ns = ns.StartsWith("clr-namespace:") ? ns.Split(':', ';')[1] : "System.Windows.Controls";
                // The stand-ins are all in this assembly, whichever one the XAML names.
                var created = (UIElement)Activator.CreateInstance(
                    typeof(Application).Assembly.GetType(ns + "." + child.Name.LocalName, true));
                string name = (string)child.Attribute(XName.Get("Name", "http://schemas.microsoft.com/winfx/2006/xaml"));
                if (name != null)
                {
                    root.Names[name] = created;
                }
                if (parent is Panel panel)
                {
                    panel.Children.Add(created);
                }
                else
                {
                    ((UserControl)parent).Content = created;
                }
                AddChildren(created, child, root);
            }
        }
    }

    public class StartupEventArgs : EventArgs
    {
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public Exception ExceptionObject { get; init; }
        public bool Handled { get; set; }
    }

    public class Deployment
    {
        public static Deployment Current { get; } = new();
        public Dispatcher Dispatcher { get; } = new();
    }

    public class Dispatcher
    {
        // Runs the action at once instead of queueing it.
        public void BeginInvoke(Action action) => action();
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class RoutedEventArgs : EventArgs
    {
    }

    public class UIElement
    {
        public event MouseButtonEventHandler MouseLeftButtonUp;

        internal void Click() => Application.Current.Run(() => this.MouseLeftButtonUp?.Invoke(this, new MouseButtonEventArgs()));
    }

    public class FrameworkElement : UIElement
    {
        internal readonly Dictionary<string, object> Names = new();

        public event RoutedEventHandler Loaded;

        public object FindName(string name) => this.Names.GetValueOrDefault(name);

        internal void RaiseLoaded()
        {
            this.Loaded?.Invoke(this, new RoutedEventArgs());
            var items = this is Panel panel ? panel.Children : new List<UIElement> { (this as UserControl)?.Content };
            foreach (FrameworkElement child in items.OfType<FrameworkElement>())
            {
                child.RaiseLoaded();
            }
        }
    }
}

namespace System.Windows.Controls
{
    public class UserControl : FrameworkElement
    {
        public UIElement Content { get; set; }
    }

    public class Panel : FrameworkElement
    {
        /// <summary>
        /// A plain list accepts an element that already has a parent, unlike Silverlight's
        /// UIElementCollection, which throws when an element that is already another element's
        /// child is added.
        /// </summary>
        public List<UIElement> Children { get; } = new();
    }

    public class Grid : Panel
    {
    }
}

namespace System.Windows.Input
{
    public delegate void MouseButtonEventHandler(object sender, MouseButtonEventArgs e);

    public class MouseButtonEventArgs : RoutedEventArgs
    {
    }
}

namespace System.Windows.Browser
{
    public static class HtmlPage
    {
        internal static readonly Dictionary<string, object> ScriptableObjects = new();

        public static HtmlWindow Window { get; } = new();

        public static void RegisterScriptableObject(string scriptKey, object instance) => ScriptableObjects[scriptKey] = instance;

        // The page reaches only [ScriptableMember] methods; as in script, missing arguments are
        // null and extra ones dropped.
        internal static void Call(string scriptKey, string member, string[] args)
        {
            object target = ScriptableObjects[scriptKey];
            MethodInfo method = target.GetType().GetMethod(member);
            if (method?.GetCustomAttribute<ScriptableMemberAttribute>() == null)
            {
                throw new MissingMethodException(scriptKey + " has no scriptable member " + member);
            }
            object[] values = method.GetParameters().Select((p, i) => args.ElementAtOrDefault(i)).ToArray();
            Application.Current.Run(() => method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, values, null));
        }
    }

    public class HtmlWindow
    {
        // The page's script: its functions by name, and what it does with evaluated code.
        internal readonly Dictionary<string, Func<object[], object>> Functions = new();
        internal Action<string> Evaluate;

        public object Invoke(string name, params object[] args) => this.Functions[name](args);

        /// <summary>
        /// Returns nothing in this stub, while Silverlight's HtmlWindow.Eval returns the script's
        /// result as an object.
        /// </summary>
        public void Eval(string code) => this.Evaluate(code);
    }

    public class ScriptableMemberAttribute : Attribute
    {
    }
}
