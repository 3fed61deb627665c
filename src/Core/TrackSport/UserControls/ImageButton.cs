/*
 * Button whose content is built in code as a horizontal panel holding an image followed by a text
 * block. Plain properties forward the text, image source and image size to those inner controls.
 * The inner controls are created once in the constructor and kept in fields, so every property
 * reads and writes them directly. None of these properties are dependency properties, so they
 * cannot be targets of WPF data binding.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Core.TrackSport.UserControls
{
    public class ImageButton : Button
    {
        private Image _image;
        private TextBlock _textBlock;

        public ImageButton()
        {
            StackPanel panel = new StackPanel();
            panel.Orientation = Orientation.Horizontal;
            panel.Margin = new Thickness(0);

            _image = new Image();
            // The 5-unit right margin keeps a gap between the image and the text that follows it.
            _image.Margin = new Thickness(0, 0, 5, 0);
            _image.VerticalAlignment = VerticalAlignment.Center;
            panel.Children.Add(_image);

            _textBlock = new TextBlock();
            _textBlock.VerticalAlignment = VerticalAlignment.Center;
            panel.Children.Add(_textBlock);

            // Content is assigned here in the constructor, so Content set later, for example in
            // XAML, replaces this image-and-text layout.
            this.Content = panel;
        }

        #region Properties
        public string Text
        {
            get
            {
                if (_textBlock != null)
                {
                    return _textBlock.Text;
                }
                else
                {
                    return string.Empty;
                }
            }
            set
            {
                if (_textBlock != null)
                {
                    _textBlock.Text = value;
                }
            }
        }

        public ImageSource Image
        {
            get
            {
                if (_image != null)
                {
                    return _image.Source;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (_image != null)
                {
                    _image.Source = value;
                }
            }
        }
        public double ImageWidth
        {
            get
            {
                if (_image != null)
                {
                    return _image.Width;
                }
                else
                {
                    // NaN is WPF's default Width, meaning the size comes from the image itself;
                    // setting NaN through this property restores that automatic sizing.
                    return double.NaN;
                }
            }
            set
            {
                if (_image != null)
                {
                    _image.Width = value;
                }
            }
        }

        public double ImageHeight
        {
            get
            {
                if (_image != null)
                {
                    return _image.Height;
                }
                else
                {
                    return double.NaN;
                }
            }
            set
            {
                if (_image != null)
                {
                    _image.Height = value;
                }
            }
        }
        #endregion
    }
}
