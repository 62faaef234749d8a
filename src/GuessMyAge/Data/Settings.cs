/*
 * Holds one bindable flag, whether the rate-app reminder was already shown; the setter notifies
 * only when the value changes.
 */
namespace GuessMyAge.Data
{
    public class Settings : BaseObject 
    {
        public bool ReminderIsAlreadyShowed
        {
            get { return _reminderIsAlreadyShowed; }
            set
            {
                if (_reminderIsAlreadyShowed != value)
                {
                    _reminderIsAlreadyShowed = value;
                    OnPropertyChanged("ReminderIsAlreadyShowed");
                }
            }
        }
        /// <summary>
        /// Backing store; defaults to false.
        /// </summary>
        private bool _reminderIsAlreadyShowed { get; set; }
    }
}
