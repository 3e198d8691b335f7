using System.Windows;

namespace Common.Utils
{
    public static class Language
    {
        /// <summary>
        /// The text of a key in the application's resources; the key itself when there is none.
        /// </summary>
        public static string Get(string key)
        {
            return Application.Current.TryFindResource(key) as string ?? key;
        }
    }
}
