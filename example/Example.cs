/*
 * Wires the file-type, extension and worker DAOs into a chain, saves one file type per
 * command-line argument, then prints each loaded name.
 */
#:project ../src/Backend.csproj
using System;
using PELDEBEX.ServerCluster.EntityObject;
using PELDEBEX.ServerCluster.Rip.PrintManager;

FileTypeDao fileTypeDao = new FileTypeDao(new ExtensionDao(new WorkerDao()));
foreach (string name in args)
{
    fileTypeDao.Save(new FileType { ExtName = name, Extension = new Extension { Worker = new Worker() } });
}
foreach (FileType fileType in fileTypeDao.LoadAll())
{
    Console.WriteLine(fileType.ExtName);
}
