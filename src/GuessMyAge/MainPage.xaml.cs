/*
 * Drives the age-guessing game page. The constructor restores or creates a MainPageModel through
 * the base page, draws the first numbers for a fresh game, then renders. Each Yes/No click goes
 * through SetUserAnswerAction, which moves the model to its next step, or restarts it at the end,
 * before RefreshGui redraws the numbers as 80-pixel tiles. The game ends once the model has one or
 * no available numbers left, and the remaining one is shown as the result.
 */
using System;
using System.IO.IsolatedStorage;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Data;
using GuessMyAge.Helpers;
using GuessMyAge.Model;
using Microsoft.Phone.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Reminders;

namespace GuessMyAge
{
    public partial class MainPage : StatefulPhoneApplicationPage
    {
        // Constructor
        public MainPage()
        {
            // Must run first: tbTitle and the other controls stay null until it looks them up.
            InitializeComponent();
            // Заголовок приложения
            tbTitle.Text = Config.ApplicationTitle;

            // Инит модели
            InitOrLoad<MainPageModel>();
            // A new game draws its first numbers here; a restored one keeps those on screen when it was
            // suspended. Runs before RefreshGui, which draws whatever MakeStep leaves in the model.
            if (_model.SelectedNumbers.Count == 0)
                _model.MakeStep(false);
            RefreshGui();
        }

        /// <summary>
        /// Typed view of the model the base page loaded in InitOrLoad; null if that model is not a
        /// MainPageModel.
        /// </summary>
        private MainPageModel _model
        {
            get { return _baseModel as MainPageModel; }
        }

        private void btnYes_Click(object sender, RoutedEventArgs e)
        {
            SetUserAnswerAction(true);
        }

        private void btnNo_Click(object sender, RoutedEventArgs e)
        {
            SetUserAnswerAction(false);
        }

        private void RefreshGui()
        {
            // Same end test as SetUserAnswerAction: one or no numbers left means the guess is
            // final.
            bool isEnd = _model.AvailableNumbers.Count <= 1;
            if (!isEnd)
            {
                // The model counts steps from zero and the screen shows them from one; the text is
                // left unchanged on the end screen.
                tbStep.Text = (_model.StepNumber + 1).ToString();
            }
            tbIsThere.Visibility = !isEnd ? Visibility.Visible : Visibility.Collapsed;
            tbYourAgeIs.Visibility = isEnd ? Visibility.Visible : Visibility.Collapsed;
            tbResult.Visibility = isEnd ? Visibility.Visible : Visibility.Collapsed;

            // At the end the buttons confirm or reject the guess instead of answering about the
            // numbers.
            btnYes.Content = isEnd ? "Correct" : "Yes";
            btnNo.Content = isEnd ? "Incorrect" : "No";
            if (isEnd)
            {
                tbResult.Text = _model.AvailableNumbers[0].ToString();
            }

            // Near-square grid: columns is the rounded square root of the count, e.g. 10 numbers
            // give sqrt≈3.16, so 3 columns and ceil(10/3)=4 rows, a 240×320 panel.
            int columns = (int)(Math.Sqrt(_model.SelectedNumbers.Count) + 0.5);
            wpNumbers.Width = columns * 80;
            wpNumbers.Height = Math.Ceiling((double)_model.SelectedNumbers.Count / columns) * 80;
            // Tiles from the previous step are removed even on the end screen, where none are
            // added back.
            wpNumbers.Children.Clear();

            if (!isEnd)
            {
                foreach (int number in _model.SelectedNumbers)
                {
                    wpNumbers.Children.Add(CreateItem(number));
                }
            }
        }

        /// <summary>
        /// Создает квадрат 80x80 с картинкой шаблона и цифрой
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        private Grid CreateItem(int number)
        {
            Grid grid = new Grid();

            ImageBrush ib = new ImageBrush();
            BitmapImage bi = new BitmapImage();
            // Every tile uses the model's single current template path as its background.
            bi.UriSource = new Uri(_model.ImageTemplate, UriKind.Relative);
            ib.ImageSource = bi;
            grid.Background = ib;
            grid.VerticalAlignment = VerticalAlignment.Center;
            grid.HorizontalAlignment = HorizontalAlignment.Center;
            grid.Width = 80;
            grid.Height = 80;

            TextBlock textblock = new TextBlock();
            textblock.Text = number.ToString();
            textblock.Foreground = new SolidColorBrush(Colors.Black);
            textblock.FontSize = 30;
            textblock.FontWeight = FontWeights.Bold;
            textblock.VerticalAlignment = VerticalAlignment.Center;
            textblock.HorizontalAlignment = HorizontalAlignment.Center;

            // Вычислить точные координаты центра
            double x = (grid.Width - textblock.ActualWidth) / 2;
            double y = (grid.Height - textblock.ActualHeight) / 2;
            textblock.SetValue(Canvas.TopProperty, y);
            textblock.SetValue(Canvas.LeftProperty, x);

            grid.Children.Add(textblock);
            grid.Tag = textblock;
            return grid;
        }



        private void SetUserAnswerAction(bool isCorrect)
        {
            // Evaluated before the model changes, so it describes the screen the user just
            // answered.
            bool isEnd = _model.AvailableNumbers.Count <= 1;

            // Если не конец - сделать шаг вглубь (_model.StepNumber += 1)
            if (isEnd)
            {
                if (isCorrect)
                {
                    // првоерить показывался-ли уже "комментарий"
                    if (!App.Settings.ReminderIsAlreadyShowed)
                    {
                        // Set before the reminder appears, so later correct guesses skip this
                        // block.
                        App.Settings.ReminderIsAlreadyShowed = true;

                        // комментарий
                        RadRateApplicationReminder reminder = new RadRateApplicationReminder();
                        // 1-ый раз напоминание показать, 2-ой и далее - уже нет
                        reminder.RecurrencePerUsageCount = 1;
                        // Если settings.ReminderIsAlreadyShowed = true, то пусть больше не беспокоит
                        reminder.AllowUsersToSkipFurtherReminders = false;
                        reminder.Notify();
                    }
                }
            }
            else
            {
                // Only mid-game answers advance the step counter; at the end the model is
                // reinitialised below instead.
                _model.StepNumber++;
            }

            // Если конец (либо угадал, либо сдался) - сбросить данные
            if (isEnd)
            {
                // Any end answer, right or wrong, starts a new game with MakeStep(false), as the
                // constructor does for a fresh model.
                _model.InitData();
                _model.MakeStep(false);
            }
            else
            {
                // Passes the user's Yes/No answer to the model's next step.
                _model.MakeStep(isCorrect);
            }

            // Зб refresh
            RefreshGui();
        }
    }
}
