/*
 * Holds one flag for the Android back button, active by default.
 */
namespace Assets.Scripts.Billiards.App.Models
{
    public class AndroidBackButtonStateModel
    {
        private bool isActive = true;

        public bool IsActive
        {
            get { return isActive; }
            set { isActive = value; }
        }
    }
}
