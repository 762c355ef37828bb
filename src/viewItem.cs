/*
 * Holds the name, color brush, size text and content text shown for one entry in a WPF view, and
 * raises PropertyChanged so that bound controls refresh. Each setter stores the new value and
 * notifies only when it differs from the current one. Strings are compared by value and the brush
 * by reference.
 */
using System.ComponentModel;
using System.Windows.Media;
using System.Windows;
using System.Windows.Controls;

namespace ColorfulDiskCleanDeskTop
{
    public class viewItem : System.ComponentModel.INotifyPropertyChanged
    {
        private string _Name = string.Empty;

        private SolidColorBrush _Image = null;

        private string _Size = string.Empty;

        private string _Content = string.Empty;

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Does nothing when no handler is attached.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                if (_Name!=value)
                {
                    _Name = value;
                    OnPropertyChanged("Name");
                }
            }
        }

        public SolidColorBrush Image
        {
            get
            {
                return _Image;
            }
            set
            {
                if (_Image!=value)
                {
                    _Image = value;
                    OnPropertyChanged("Image");
                }
            }
        }

        /// <summary>
        /// A new brush is always a different reference, so Image always notifies. That notification
        /// fires before the color is set on the new brush.
        /// </summary>
        public void SetImage(Color color)
        {
            Image = new SolidColorBrush();
            Image.Color = color;
        }

        public string Size
        {
            get
            {
                return _Size;
            }
            set
            {
                if (_Size!=value)
                {
                    _Size = value;
                    OnPropertyChanged("Size");
                }
            }
        }

        public string Content
        {
            get
            {
                return _Content;
            }
            set
            {
                if (_Content != value)
                {
                    _Content = value;
                    OnPropertyChanged("Content");
                }
            }
        }
    }
}
