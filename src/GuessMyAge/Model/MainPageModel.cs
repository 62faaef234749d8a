/*
 * Holds one round of the age guess. InitData starts it with every age from Config.MinAge to
 * Config.MaxAge possible, plus a random batch size and image template. Each MakeStep takes the
 * answer about the shown SelectedNumbers, narrows AvailableNumbers and draws a new sorted random
 * batch from what remains. Setters notify only on a real change.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Data;
using GuessMyAge.Business;
using GuessMyAge.Common;

namespace GuessMyAge.Model
{
    public class MainPageModel : BaseModel
    {
        public Data.Settings Settings
        {
            get { return _settings; }
            set
            {
                if (_settings != value)
                {
                    _settings = value;
                    OnPropertyChanged("Settings");
                }
            }
        }

        private Data.Settings _settings { get; set; }

        public int StepNumber
        {
            get { return _stepNumber; }
            set
            {
                if (_stepNumber != value)
                {
                    _stepNumber = value;
                    OnPropertyChanged("StepNumber");
                    OnPropertyChanged("Numbers");
                }
            }
        }

        private int _stepNumber { get; set; }

        public ObservableCollection<int> AvailableNumbers
        {
            get { return _availableNumbers; }
            set
            {
                if (_availableNumbers != value)
                {
                    _availableNumbers = value;
                    OnPropertyChanged("AvailableNumbers");
                }
            }
        }
        private ObservableCollection<int> _availableNumbers { get; set; }

        public ObservableCollection<int> SelectedNumbers
        {
            get { return _selectedNumbers; }
            set
            {
                if (_selectedNumbers != value)
                {
                    _selectedNumbers = value;
                    OnPropertyChanged("SelectedNumbers");
                }
            }
        }
        private ObservableCollection<int> _selectedNumbers { get; set; }

        public int NumbersToShow
        {
            get { return _numbersToShow; }
            set
            {
                if (_numbersToShow != value)
                {
                    _numbersToShow = value;
                    OnPropertyChanged("NumbersToShow");
                }
            }
        }
        private int _numbersToShow { get; set; }

        public string ImageTemplate
        {
            get { return _imageTemplate; }
            set
            {
                if (_imageTemplate != value)
                {
                    _imageTemplate = value;
                    OnPropertyChanged("ImageTemplate");
                }
            }
        }
        private string _imageTemplate { get; set; }


        public override void InitData()
        {
            Settings = App.Settings;
            // Draws 0–99: above 66 (33 in 100) gives 20; otherwise a second draw above 50 (49 in
            // 100) gives 25, else 30.
            NumbersToShow = RandomHelper.GetInt(100) > 66 ? 20 : (RandomHelper.GetInt(100) > 50 ? 25 : 30);
            StepNumber = 0;
            AvailableNumbers = new ObservableCollection<int>();
            for (int i = Config.MinAge; i <= Config.MaxAge; i++)
                AvailableNumbers.Add(i);
            SelectedNumbers = new ObservableCollection<int>();
            ImageTemplate = App.Global.ImageTemplates[RandomHelper.GetInt(App.Global.ImageTemplates.Count)];
        }

        public void MakeStep(bool answer)
        {
            // Yes keeps only the shown numbers and no keeps the rest. With 10..15 available and
            // 11, 14 shown, yes leaves {11, 14} and no leaves {10, 12, 13, 15}. Right after
            // InitData nothing is shown, so no keeps every age and yes keeps none.
            AvailableNumbers = answer ? new ObservableCollection<int>(SelectedNumbers) : new ObservableCollection<int>(AvailableNumbers.Except(SelectedNumbers));
            // The line above already copied the shown numbers into a new collection, so clearing
            // leaves AvailableNumbers intact.
            SelectedNumbers.Clear();
            // Working copy: each drawn number is removed from it so none repeats.
            var availableNumbers = AvailableNumbers.ToList();
            // Draws half the candidates, rounded down, capped at NumbersToShow: 7 left with 20 to
            // show gives min(20, 3) = 3, and with 1 left nothing is drawn.
            for (var i = 0; i < Math.Min(NumbersToShow, AvailableNumbers.Count / 2); i++)
            {
                var selectedNumber = availableNumbers[RandomHelper.GetInt(availableNumbers.Count)];
                availableNumbers.Remove(selectedNumber);
                SelectedNumbers.Add(selectedNumber);
            }
            // A new sorted collection replaces the old reference, so the setter notifies bindings
            // and the batch shows in ascending order.
            SelectedNumbers = new ObservableCollection<int>(SelectedNumbers.OrderBy(sn => sn));
        }
    }
}
