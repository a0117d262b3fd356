/*
 * Starts the app on a new MainPage and keeps one static WeekendSpecialsManager that any code can
 * set and read through App; it stays null until something sets it.
 */
using Xamarin.Forms;

using Solrato.Pages;

namespace Solrato
{
	public class App : Application
	{
		private static WeekendSpecialsManager weekendSpecialsManager;

		public App()
		{
			MainPage = GetMainPage();
		}

		public static Page GetMainPage()
		{
			return new MainPage();
		}

		protected override void OnStart()
		{
		}

		protected override void OnSleep()
		{
		}

		protected override void OnResume()
		{
		}


        /// <summary>
        /// Same effect as assigning WeekendManager directly.
        /// </summary>
        public static void SetWeekendSpecialsManager(WeekendSpecialsManager weekendSpecialsManager)
        {
            WeekendManager = weekendSpecialsManager;
        }

        public static WeekendSpecialsManager WeekendManager
        {
            get { return weekendSpecialsManager; }
            set { weekendSpecialsManager = value; }
        }

	}
}
