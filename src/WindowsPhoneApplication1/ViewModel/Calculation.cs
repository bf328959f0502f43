using System;

namespace WindowsPhoneApplication1.ViewModel
{
    /// <summary>
    /// Figures computed from the stored settings. Stored numbers are numbers (trial sample) or text
    /// (Save), so they are read through ToString.
    /// </summary>
    public class Calculation
    {
        private IOHelper ioHelper = new IOHelper();

        public TimeSpan GetTimeSpanSinceLastCigarette()
        {
            return DateTime.Now.Subtract((DateTime)ioHelper.appSettings["DateStopped"]);
        }

        /// <summary>
        /// The cigarettes not smoked since DateStopped, at NumberOf a day spread over 24 hours,
        /// counted in packs and priced. For example, 68 cigarettes at 22 a pack and 3.15 a pack
        /// is 9.74.
        /// </summary>
        public double GetSavedMoney()
        {
            var cigarettesPerHour = Convert.ToDouble(ioHelper.appSettings["NumberOf"].ToString()) / 24;
            var cigarettesNotSmoked = cigarettesPerHour * GetTimeSpanSinceLastCigarette().TotalHours;
            return cigarettesNotSmoked / Convert.ToDouble(ioHelper.appSettings["NumberOfCigarettesInAPack"].ToString())
                * Convert.ToDouble(ioHelper.appSettings["Price"].ToString());
        }
    }
}
