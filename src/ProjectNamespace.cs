/// <summary>
/// The project's own namespace, which PlayServicesManager imports.
/// </summary>
namespace com.velnero.pockettrain3dsniper
{
}
