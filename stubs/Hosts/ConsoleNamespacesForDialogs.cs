// Stand-in for the Configuration Manager console's AdminUI.UiBaseCommon and AdminUI.DialogFramework
// assemblies: the property dialogs import these namespaces but use none of their types.
namespace AdminUI.UiBaseCommon
{
    public static class UiBaseCommonNamespace
    {
    }
}

namespace AdminUI.DialogFramework
{
    public static class DialogFrameworkNamespace
    {
    }
}
