/*
 * Fills the graphics panel with video card details from HardwareInfo when the control loads.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Design
{
    /// <summary>
    /// Interaction logic for Graphics.xaml
    /// </summary>
    public partial class Graphics : UserControl
    {
        public Graphics()
        {
            InitializeComponent();

        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            HardwareInfo hinfo = new HardwareInfo();
            List<HardwareInfo> li = hinfo.GetVideoCard();
            // Each card overwrites the same controls, so with several cards only the last card's
            // values stay visible, and an empty list leaves them unchanged.
            foreach (var item in li)
            {
                lbl_cardname.Content = item.Video_Name;
                lbl_cardID.Content = item.VideoDevice_ID;
                lbl_graphics_Ram.Content = item.VideoAdapter_Ram;
                txt_drivers.Text = item.Video_InstallDrivers;
                lbl_Version.Content = item.Video_Version;

            }
        }
    }
}
