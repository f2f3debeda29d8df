/*
 * Pairs a frequency number with a unit tag and raises PropertyChanged whenever either is set, so
 * bound views can refresh; the number is stored as given and never converted between units.
 */
using System;
using System.ComponentModel;

namespace GARMETIX.Spectrum.DFTools.Classes
{
    public class FrequencyUnitClass : System.ComponentModel.INotifyPropertyChanged
    {
        private Double _Frequency;
        [Description("The frequency value")]    
        public Double Frequency
        {
            get { return _Frequency; }
            set 
            {
                _Frequency = value;
                OnPropertyChanged("Frequency");
            }
        }

        public enum FrequencyUnits
        {
            GHz,
            MHz,
            KHz,
            Hz,
        }
        FrequencyUnits _unit;
        [Description("The frequency unit")]
        public FrequencyUnits Unit
        {
            get { return _unit; }
            set
            {
                _unit = value;
                OnPropertyChanged("Unit");
            }
        }
        /// <summary>
        /// Defaults to 0 MHz; assigning through the setters fires PropertyChanged, though no
        /// handler can be attached yet.
        /// </summary>
        public FrequencyUnitClass() 
        {
            Frequency = 0.0;
            Unit = FrequencyUnits.MHz;
        }
        public FrequencyUnitClass(Double frequency, FrequencyUnits unit)
        {
            Frequency = frequency;
            Unit = unit;
        }
        public override string ToString()
        {
            // Produces text such as "2.4 GHz", with the number formatted by the current culture.
            return Frequency.ToString() + " " + Unit.ToString();
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string name)
        {
            // The local copy keeps a handler removed on another thread after the null check from
            // causing a null reference.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
