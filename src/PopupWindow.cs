using System;
using System.Windows.Forms;

namespace TwentyTwentyTwenty
{
    public partial class PopupWindow : Form
    {
        public PopupWindow()
        {
            InitializeComponent();
        }

        private void PopupWindow_FormClosed(object sender, FormClosedEventArgs e)
        {
            // mTimer_Tick stopped the timer when it showed this popup; closing it starts the
            // next 20 minutes.
            TttForm.mTimer.Start();
        }
    }
}
