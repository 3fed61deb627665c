// Stand-in for Caliburn.Micro's WindowManager: finds the view of a view model by name, binds its named
// elements to the view model's members by Caliburn.Micro's conventions, and shows it in a window.
using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace Caliburn.Micro
{
    public class WindowManager
    {
        public Task<bool?> ShowDialogAsync(object rootModel)
        {
            return Task.FromResult(CreateWindow(rootModel).ShowDialog());
        }

        public Task ShowWindowAsync(object rootModel)
        {
            CreateWindow(rootModel).Show();
            return Task.CompletedTask;
        }

        private static Window CreateWindow(object rootModel)
        {
            var view = CreateView(rootModel);
            var window = view as Window;
            if (window == null)
            {
                window = new Window { Content = view, SizeToContent = SizeToContent.WidthAndHeight, MinWidth = 300, DataContext = rootModel };
                window.SetBinding(Window.TitleProperty, "DisplayName");
            }

            if (rootModel is Screen screen)
            {
                screen.AttachView(window, dialogResult =>
                {
                    if (dialogResult.HasValue)
                    {
                        window.DialogResult = dialogResult;
                    }
                    else
                    {
                        window.Close();
                    }
                });
                window.Loaded += (sender, e) => screen.OnViewLoaded(window);
            }
            return window;
        }

        // Core.TrackSport.ViewModels.XViewModel -> Core.TrackSport.Views.XView
        private static FrameworkElement CreateView(object viewModel)
        {
            var type = viewModel.GetType();
            // A missing view type throws here, where Caliburn.Micro's ViewLocator shows a
            // TextBlock saying it cannot find the view.
            var view = (FrameworkElement)Activator.CreateInstance(type.Assembly.GetType(type.FullName.Replace("ViewModel", "View"), true));
            view.DataContext = viewModel;
            BindChildren(view, viewModel);
            return view;
        }

        private static void BindChildren(DependencyObject parent, object viewModel)
        {
            foreach (var element in LogicalTreeHelper.GetChildren(parent).OfType<FrameworkElement>().ToList())
            {
                if (!Bind(element, viewModel))
                {
                    BindChildren(element, viewModel);
                }
            }
        }

        // Gives true where the element now shows a view of its own.
        private static bool Bind(FrameworkElement element, object viewModel)
        {
            var type = viewModel.GetType();
            var name = element.Name;
            var property = name == "" ? null : type.GetProperty(name);
            if (element is ButtonBase button)
            {
                var method = type.GetMethod(name, Type.EmptyTypes) ?? type.GetMethod(name + "Async", Type.EmptyTypes);
                if (method != null)
                {
                    button.Click += async (sender, e) => await (method.Invoke(viewModel, null) as Task ?? Task.CompletedTask);
                    if (type.GetProperty("Can" + name) != null)
                    {
                        button.SetBinding(UIElement.IsEnabledProperty, "Can" + name);
                    }
                }
            }
            else if (property == null)
            {
                return false;
            }
            else if (element is TextBox textBox)
            {
                textBox.SetBinding(TextBox.TextProperty, new Binding(name)
                {
                    Mode = property.CanWrite ? BindingMode.TwoWay : BindingMode.OneWay,
                    UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
                });
            }
            else if (element is TextBlock textBlock)
            {
                textBlock.SetBinding(TextBlock.TextProperty, name);
            }
            else if (element is Selector selector)
            {
                selector.SetBinding(ItemsControl.ItemsSourceProperty, name);
                // Caliburn.Micro also tries Active and Current names and singularizes more fully.
                // This stub strips one trailing s and tries only Selected.
                var selected = "Selected" + (name.EndsWith("s") ? name.Substring(0, name.Length - 1) : name);
                if (type.GetProperty(selected) != null)
                {
                    selector.SetBinding(Selector.SelectedItemProperty, selected);
                }
            }
            else if (element is ContentControl contentControl)
            {
                // The view is built once from the property's value at this moment. Caliburn.Micro
                // binds View.Model, so a later value would replace the shown view.
                contentControl.Content = CreateView(property.GetValue(viewModel));
                return true;
            }
            return false;
        }
    }
}
