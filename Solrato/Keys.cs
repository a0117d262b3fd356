/*
 * Groups the service settings the app reads: the mobile service URL, taken from the
 * SOLRATO_SERVICE_URL environment variable when set and a built-in address otherwise, plus
 * application and storage keys.
 */
namespace Solrato
{
    public class Keys
    {
		public const string SenderID = "YOUR_SENDER_ID";

		public static readonly string ApplicationURL = System.Environment.GetEnvironmentVariable("SOLRATO_SERVICE_URL") ?? "https://mobile-service.example/";

		public static readonly string ApplicationKey = "YOUR_APPLICATION_KEY";

		public static readonly string ApplicationStorageAccountName = "YOUR_STORAGE_ACCOUNT_NAME";
		public static readonly string ApplicationStorageAccountKey = "YOUR_STORAGE_ACCOUNT_KEY";
    }
}
