#pragma warning disable 1591

namespace GuessMyAge {
    
    
    public partial class App : System.Windows.Application {
        
        private bool _contentLoaded;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/GuessMyAge;component/App.xaml", System.UriKind.Relative));
        }
    }
}

#pragma warning restore 1591
