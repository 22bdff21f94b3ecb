// Stand-in for the secRMM agent's WMI provider wrapper (SafeCopy / RMS test calls on the managed
// computer), which can't be had here: it reaches no agent and says so.
namespace Privoria.ManagementConsole.SecRMM
{
    public class SecRMMWMISafeCopy
    {
        public bool TestRMSConnection(string stringUserId_in, string stringPassword_in, string stringSid_in,
            string stringRMSTemplate_in, string stringTestFilePath_in, out string stringMessage_out)
        {
            stringMessage_out = "Could not reach the secRMM agent's WMI provider on this computer.";
            return false;
        }
    }
}
