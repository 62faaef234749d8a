#pragma warning disable 1591

namespace GuessMyAge {
    
    
    public partial class MainPage {
        
        internal System.Windows.Controls.TextBlock tbTitle;
        
        internal System.Windows.Controls.TextBlock tbIsThere;
        
        internal Telerik.Windows.Controls.RadWrapPanel wpNumbers;
        
        internal System.Windows.Controls.TextBlock tbYourAgeIs;
        
        internal System.Windows.Controls.TextBlock tbResult;
        
        internal System.Windows.Controls.Button btnYes;
        
        internal System.Windows.Controls.TextBlock tbStep;
        
        internal System.Windows.Controls.Button btnNo;
        
        internal Microsoft.Advertising.Mobile.UI.AdControl adMain;
        
        private bool _contentLoaded;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/GuessMyAge;component/View/MainPage.xaml", System.UriKind.Relative));
            this.tbTitle = ((System.Windows.Controls.TextBlock)(this.FindName("tbTitle")));
            this.tbIsThere = ((System.Windows.Controls.TextBlock)(this.FindName("tbIsThere")));
            this.wpNumbers = ((Telerik.Windows.Controls.RadWrapPanel)(this.FindName("wpNumbers")));
            this.tbYourAgeIs = ((System.Windows.Controls.TextBlock)(this.FindName("tbYourAgeIs")));
            this.tbResult = ((System.Windows.Controls.TextBlock)(this.FindName("tbResult")));
            this.btnYes = ((System.Windows.Controls.Button)(this.FindName("btnYes")));
            this.tbStep = ((System.Windows.Controls.TextBlock)(this.FindName("tbStep")));
            this.btnNo = ((System.Windows.Controls.Button)(this.FindName("btnNo")));
            this.adMain = ((Microsoft.Advertising.Mobile.UI.AdControl)(this.FindName("adMain")));
        }
    }
}

#pragma warning restore 1591
