// Stand-in for the GUIAnimator plug-in: MainMenu imports its namespace and uses nothing from it, and a
// namespace needs a type to exist.
namespace GUIAnimator
{
    internal static class NamespaceMarker { }
}
