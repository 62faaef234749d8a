/*
 * Maps yes/no answers to an age; GetResult returns 67 whatever the answers.
 */
using System.Collections.ObjectModel;

namespace GuessMyAge.Business
{
    public class AgeLogic
    {
        public static int GetResult(ObservableCollection<bool> answers)
        {
            return 67;
        }
    }
}
