// Stand-ins for the plug-in namespaces that AdManager imports and uses nothing from
// (an Android native plug-in and Prime31's rest kit).
namespace com.valririo.androidnative
{
}

namespace P31RestKit
{
}
