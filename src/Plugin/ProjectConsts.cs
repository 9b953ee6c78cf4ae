/*
 * Compile-time plugin settings: license module id, iiko user pin, Sentry DSN, ELK URL and release
 * details.
 */
namespace Plugin.Extension
{
    public static class Consts
    {
        /// <summary>
        /// These are consts, so they are compiled into each assembly that uses them, and changing
        /// one needs those assemblies rebuilt.
        /// </summary>
        public const int PluginLicenseModuleId = 0;
        public const string IikoUserPin = "<IIKO_USER_PIN>";

        public const string SentryDsn = "https://<SENTRY_PUBLIC_KEY>@sentry.braleria.example/49";

        public const string ElkUrl = "https://crm4rest.elk.braleria.example";

        public const string ReleaseVersion = "0.4.8";
        public const string ReleaseType = "dev";
        public const string ProjectName = "iiko-ixtano";
        public const string SourceName = "plugin";

        public const string PluginName = "IxtanoPlugin";
    }
}
