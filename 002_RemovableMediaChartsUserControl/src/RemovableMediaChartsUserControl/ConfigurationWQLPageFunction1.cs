namespace RemovableMediaChartsUserControl
{
    /// <summary>
    /// The WQL data source's page: the same fields and OK as the Azure Log page.
    /// </summary>
    public class ConfigurationWQLPageFunction1 : ConfigurationAzureLogPageFunction1
    {
    }
}
