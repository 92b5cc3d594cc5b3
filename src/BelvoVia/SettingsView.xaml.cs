/*
 * Settings page that fills its controls from Utility's server URL, ID and alert sound. It saves a
 * sound choice to Utility as soon as the radio selection changes, but saves the URL and ID only
 * when the button is clicked.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BELVOVIA
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsView : ContentPage
    {
        public SettingsView()
        {
            InitializeComponent();
            ServerUrlEntry.Text = Utility.KDSServerUrl;
            Radiobtn.ItemsSource = new List<string> { "Sound 1", "Sound 2", "Sound 3" };
            Radiobtn.CheckedChanged += Radiobtn_CheckedChanged;
            // The saved sound is selected, so the handler stores the same choice again.
            Radiobtn.SelectedIndex = Utility.SelectedSound == "Beep3.wav" ? 2 : Utility.SelectedSound == "Beep2.wav" ? 1 : 0;

            ServerUrlEntry.Text = Utility.KDSServerUrl;
            KDSIdEntry.Text = Utility.KDSId;
        }

        void Radiobtn_CheckedChanged(object sender, int e)
        {
            // Index 0, 1 or 2 picks Beep1.wav, Beep2.wav or Beep3.wav. Any other index leaves
            // SelectedSound unchanged.
            switch (e)
            {
                case 0:
                    Utility.SelectedSound = "Beep1.wav";
                    break;
                case 1:
                    Utility.SelectedSound = "Beep2.wav";
                    break;
                case 2:
                    Utility.SelectedSound = "Beep3.wav";
                    break;
            }
        }

        void Button_Clicked(object sender, EventArgs e)
        {
            // Entry text is stored as it is, so an empty entry overwrites the saved value.
            Utility.KDSServerUrl = ServerUrlEntry.Text;
            Utility.KDSId = KDSIdEntry.Text;
        }
    }
}
