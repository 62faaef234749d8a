using System.ComponentModel;

namespace GuessMyAge.Data
{
    /// <summary>
    /// Базовый класс. INotifyPropertyChanged
    /// </summary>
    public class BaseObject : INotifyPropertyChanged
    {
        /// <summary>
        /// Событие, отслеживающие изменения PROPERTY
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Событие
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            // Copying to a local first means an unsubscribe between the check and the call cannot
            // cause a NullReferenceException.
            var handler = PropertyChanged;

            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
