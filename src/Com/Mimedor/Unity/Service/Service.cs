// FreeNull.cs imports this namespace and uses nothing from it: it is declared here so the import resolves.
namespace Com.Mimedor.Unity.Service
{
}
