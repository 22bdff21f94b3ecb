namespace secRMMSCCM2012ConsoleExtension.ExternalInterface
{
    /// <summary>
    /// Site server for callers that use this assembly without the console's view controller; the
    /// status message falls back to it when the controller has no server name.
    /// </summary>
    public static class secRMMPolicyInSCCM
    {
        public static string m_stringServerName;
    }
}
