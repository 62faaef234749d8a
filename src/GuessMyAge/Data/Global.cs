/*
 * Shared bindable data, a list of eight template image paths built in the constructor. Replacing
 * the whole list raises PropertyChanged, while items added to it notify through the collection
 * itself.
 */
using System.Collections.ObjectModel;

namespace GuessMyAge.Data
{
    public class Global : BaseObject
    {
        public ObservableCollection<string> ImageTemplates
        {
            get { return _imageTemplates; }
            set
            {
                if (_imageTemplates != value)
                {
                    _imageTemplates = value;
                    OnPropertyChanged("ImageTemplates");
                }
            }
        }
        /// <summary>
        /// Backing store, an auto-property rather than a field; it starts null, so the
        /// constructor's first assignment always raises PropertyChanged.
        /// </summary>
        private ObservableCollection<string> _imageTemplates { get; set; }

        public Global()
        {
            ImageTemplates = new ObservableCollection<string>();

            // Заполнить шаблоны template1.png, template2.png, ..., template8.png
            for (int i = 1; i <= 8; i++)
            {
                ImageTemplates.Add(string.Format("/Images/template{0}.png", i));
            }
        }
    }
}
