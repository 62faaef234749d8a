/*
 * Static settings for the title, version and allowed age range, filled once by the static
 * constructor.
 */
namespace Data
{
    public class Config
    {
        public static string ApplicationTitle;
        public static string Version;
        public static string ApplicationFullTitle;

        public static int MinAge;
        public static int MaxAge;

        static Config()
        {
            ApplicationTitle = "Guess My Age";
            Version = "3.56";

            MinAge = 1;
            MaxAge = 70;
            // Built after both parts are set, giving "Guess My Age 3.56".
            ApplicationFullTitle = ApplicationTitle + " " + Version;
        }
    }
}
