// Stand-in for the DevComponents DotNetBar UI library, which no package registry serves.
// WriFreq1.cs names the namespace in a using directive but calls nothing from it, so an empty
// namespace is all the build needs.
namespace DevComponents.DotNetBar
{
}
