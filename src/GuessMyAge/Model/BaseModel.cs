/*
 * Base for page models: raises change notifications for bindings and stores itself through
 * StateUtils under its runtime type's full name, which Load<T> reads back for the same class.
 */
using System.ComponentModel;
using GuessMyAge.Helpers;

namespace GuessMyAge.Model
{
    public class BaseModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public void Save(bool alsoSaveToIsoStorage)
        {
            StateUtils.SaveState(this.GetType().FullName, this, alsoSaveToIsoStorage);
        }

        public static T Load<T>() where T : BaseModel
        {
            // The null default signals that nothing was saved, so callers build and initialize a
            // fresh model.
            return StateUtils.GetState<T>(typeof (T).FullName, null);
        }

        public virtual void InitData()
        {
        }
    }
}
