/*
 * One selectable day entry: a ManualCycle value held in a plain auto-property that raises no
 * notification, plus pressed and enabled flags that notify bound views when they change.
 */
using ValroVo.IvyCore.Helpers;

namespace ValroVo.App.Models
{
    public class WeekDayModel : BaseModel
    {
        private bool isPressed;
        private bool isEnabled;
        public WeekDayModel()
        {
            
        }

        public ManualCycle ManualCycle { get; set; }
        
        public bool IsPressed {
            get { return isPressed; }
            set
            {
                isPressed = value;
                this.RisePropertyChanged("IsPressed");
            }
        }
        public bool IsEnabled { 
            get { return isEnabled; }
            set
            {
                isEnabled = value;
                this.RisePropertyChanged("IsEnabled");
            }
        }
    }
}
