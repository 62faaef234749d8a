using System;
using System.IO.IsolatedStorage;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace GuessMyAge.Helpers
{
    /// <summary>
    /// Статические методы для сохранения и считывания данных для восстановления состояния страницы
    /// Общепринятые способы сохранения map<key, value> через PhoneApplicationService.Current.State и IsolatedStorageSettings
    /// </summary>
    public static class StateUtils
    {
        /// <summary>
        /// Сохранить значение ключа в PhoneApplicationService.Current.State
        /// </summary>
        /// <param name="key">Имя ключа</param>
        /// <param name="val">Значение ключа</param>
        /// <param name="alsoSaveToIsoStorage">Так же помещать данное значение в Iso Storage</param>
        public static void SaveState(string key, object val, bool alsoSaveToIsoStorage = false)
        {
            // State survives tombstoning but not a fresh launch, so pass alsoSaveToIsoStorage for
            // values that must outlive the process.
            PhoneApplicationService.Current.State[key] = val;

            if (alsoSaveToIsoStorage)
                try
                {
                    // Written only to the in-memory settings dictionary; nothing here calls Save.
                    IsolatedStorageSettings.ApplicationSettings[key] = val;
                }
                catch
                {
                    // The original exception is discarded, and callers see only this message.
                    throw new Exception("Error accessing isolated storage");

                }
        }

        /// <summary>
        /// Возвращает значение ключа из State, иначе из Iso Storage, иначе def
        /// </summary>
        public static T GetState<T>(string key, T def = default(T))
        {
            object val = null;

            // Поиск в PhoneApplicationService
            PhoneApplicationService.Current.State.TryGetValue(key, out val);
            // A stored null counts as missing and falls through to the next source. The unboxing
            // cast needs the exact stored type, so an int stored and read as long throws
            // InvalidCastException.
            if (val != null) return (T) val;

            // Если нет, то поиск в IsolatedStorageSettings
            try
            {
                // Reached only when State lacks the key or holds null for it.
                IsolatedStorageSettings.ApplicationSettings.TryGetValue(key, out val);
            }
            catch
            {
                throw new Exception("Error accessing isolated storage");

            }
            if (val != null) return (T) val;

            return def;
        }

        /// <summary>
        /// Получить значение только из Iso Storage
        /// </summary>
        public static T GetStateFromIsoStorage<T>(string key, T def = default(T))
        {
            object val = null;
            try
            {
                IsolatedStorageSettings.ApplicationSettings.TryGetValue(key, out val);
            }
            catch
            {
                throw new Exception("Error accessing isolated storage");

            }
            if (val != null) return (T) val;

            return def;
        }

        /// <summary>
        /// Удалить данные из Isolated storage
        /// </summary>
        public static void RemoveFromIsoStorage(string key)
        {
            try
            {
                object val;
                // Removal writes null instead of deleting the key. GetState treats null as absent
                // and returns def. Missing keys are left untouched, so no new key appears.
                if (IsolatedStorageSettings.ApplicationSettings.TryGetValue(key, out val))
                    IsolatedStorageSettings.ApplicationSettings[key] = null;
            }
            catch
            {
                throw new Exception("Error accessing isolated storage");

            }
        }
    }
}
