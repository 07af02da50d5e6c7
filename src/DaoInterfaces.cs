/*
 * Declares three interfaces with no members, named after the worker, extension and file-type DAOs.
 */
namespace PELDEBEX.ServerCluster.Rip.PrintManager
{
    public interface IWorkerDao
    {
    }

    public interface IExtensionDao
    {
    }

    public interface IFileTypeDao
    {
    }
}
