/*
 * Holds the KDS monitor's settings as plain properties. Only PrinterOptsAvailable raises
 * PropertyChanged, so a bound view refreshes the printer list when it is replaced but not when the
 * URL, code, sound or printer selection fields change.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace BelvoVia.Model
{
    public class ConfigurationModel : INotifyPropertyChanged
    {
        private List<PrinterModel> _printerOptsAvailable;

        public string KdsServerUrl { get; set; }
        public string MonitorCode { get; set; }
        public int SelectedSoundListId { get; set; }
        public int SelectedElapsedTimeFilterReleasedOrdersIndex { get; set; }
        public int SelectedRemotePrinterId { get; set; }
        public bool SelectedRemotePrinterEnabled { get; set; }
        public List<PrinterModel> PrinterOptsAvailable
        {
            get => _printerOptsAvailable;
            set
            {
                _printerOptsAvailable = value;
                // This fires only when the whole list is replaced, and it fires even when the same
                // reference is assigned again. Adding to or removing from the existing List raises
                // nothing.
                OnPropertyChanged("PrinterOptsAvailable");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }    
}
