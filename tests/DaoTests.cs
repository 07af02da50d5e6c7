/*
 * Exercises three DAOs chained file type to extension to worker, covering cascade saves of new
 * parents, removed-entity filtering in LoadAll, flagging deletes and name lookup.
 */
using System;
using PELDEBEX.ServerCluster.EntityObject;
using PELDEBEX.ServerCluster.Rip.PrintManager;
using Xunit;

public class DaoTests
{
    private readonly WorkerDao _workerDao = new WorkerDao();
    private readonly ExtensionDao _extensionDao;
    private readonly FileTypeDao _fileTypeDao;

    /// <summary>
    /// xUnit makes a new instance per test, so every test starts with empty stores.
    /// </summary>
    public DaoTests()
    {
        _extensionDao = new ExtensionDao(_workerDao);
        _fileTypeDao = new FileTypeDao(_extensionDao);
    }

    /// <summary>
    /// Every Id here is Guid.Empty, so each level counts as new.
    /// </summary>
    private static FileType NewFileType(string name)
    {
        return new FileType { ExtName = name, Extension = new Extension { Worker = new Worker() } };
    }

    [Fact]
    public void SaveStoresNewParentsToo()
    {
        FileType fileType = NewFileType("pdf");
        _fileTypeDao.Save(fileType);
        // Matching Ids show Save wrote generated Ids back onto the caller's nested objects.
        Assert.Equal(fileType.Id, Assert.Single(_fileTypeDao.LoadAll()).Id);
        Assert.Equal(fileType.Extension.Id, Assert.Single(_extensionDao.LoadAll()).Id);
        Assert.Equal(fileType.Extension.Worker.Id, Assert.Single(_workerDao.LoadAll()).Id);
        Assert.NotEqual(Guid.Empty, fileType.Extension.Worker.Id);
    }

    [Fact]
    public void SaveLeavesAParentThatHasAnIdAsStored()
    {
        Extension extension = new Extension { Worker = new Worker() };
        _extensionDao.Save(extension);
        // These flags touch only the caller's objects; if saving the file type re-stored either
        // parent, LoadAll would hide it and the counts below would fail.
        extension.IsRemoved = true;
        extension.Worker.IsRemoved = true;
        _fileTypeDao.Save(new FileType { ExtName = "pdf", Extension = extension });
        _extensionDao.Save(new Extension { Worker = extension.Worker });
        Assert.Equal(2, _extensionDao.LoadAll().Count);
        Assert.Single(_workerDao.LoadAll());
    }

    [Fact]
    public void UpdateSavesNewParentsAndStoresTheChangeUnderItsId()
    {
        FileType fileType = NewFileType("pdf");
        _fileTypeDao.Save(fileType);
        // A new Worker with an empty Id, so updating the extension should save it as the second
        // worker.
        fileType.Extension.Worker = new Worker();
        _extensionDao.Update(fileType.Extension);
        fileType.ExtName = "tif";
        // Another unsaved Extension, which updating the file type should store, while the file
        // type itself is overwritten under its existing Id.
        fileType.Extension = new Extension { Worker = fileType.Extension.Worker };
        _fileTypeDao.Update(fileType);
        Assert.Equal("tif", Assert.Single(_fileTypeDao.LoadAll()).ExtName);
        Assert.Equal(2, _extensionDao.LoadAll().Count);
        Assert.Equal(2, _workerDao.LoadAll().Count);
    }

    [Fact]
    public void LoadAllLeavesOutRemoved()
    {
        FileType kept = NewFileType("pdf");
        FileType removed = NewFileType("tif");
        // Flagged before the first save, so every DAO's LoadAll should skip this whole chain.
        removed.IsRemoved = removed.Extension.IsRemoved = removed.Extension.Worker.IsRemoved = true;
        _fileTypeDao.Save(kept);
        _fileTypeDao.Save(removed);
        Assert.Equal(kept.Id, Assert.Single(_fileTypeDao.LoadAll()).Id);
        Assert.Equal(kept.Extension.Id, Assert.Single(_extensionDao.LoadAll()).Id);
        Assert.Equal(kept.Extension.Worker.Id, Assert.Single(_workerDao.LoadAll()).Id);
    }

    [Fact]
    public void DeleteFlagsTheStoredEntity()
    {
        FileType fileType = NewFileType("pdf");
        _fileTypeDao.Save(fileType);
        _fileTypeDao.Delete(fileType);
        _extensionDao.Delete(fileType.Extension);
        _workerDao.Delete(fileType.Extension.Worker);
        // Load still finds each deleted entity, so Delete marks it instead of dropping it.
        Assert.True(_fileTypeDao.Load(fileType.Id).IsRemoved);
        Assert.True(_extensionDao.Load(fileType.Extension.Id).IsRemoved);
        Assert.True(_workerDao.Load(fileType.Extension.Worker.Id).IsRemoved);
    }

    [Fact]
    public void ExtensionDeleteStoresTheReloadedCopy()
    {
        Worker worker = new Worker();
        Extension extension = new Extension { Worker = worker };
        _extensionDao.Save(extension);
        // The caller now points at an unsaved Worker; the stored extension should still hold the
        // original one.
        extension.Worker = new Worker();
        _extensionDao.Delete(extension);
        Assert.Equal(worker.Id, _extensionDao.Load(extension.Id).Worker.Id);
    }

    [Fact]
    public void DeleteOfAnEntityNeverSavedChangesNothing()
    {
        FileType fileType = NewFileType("pdf");
        _fileTypeDao.Delete(fileType);
        _extensionDao.Delete(fileType.Extension);
        _workerDao.Delete(fileType.Extension.Worker);
        // Nothing got stored, and the empty Worker Id shows Delete assigned none.
        Assert.Null(_fileTypeDao.FindByName("pdf"));
        Assert.Equal(Guid.Empty, fileType.Extension.Worker.Id);
    }

    [Fact]
    public void FindByNameIncludesRemovedAndReturnsNullForNoMatch()
    {
        FileType fileType = NewFileType("pdf");
        _fileTypeDao.Save(fileType);
        _fileTypeDao.Delete(fileType);
        // Deleted entities stay findable by name.
        Assert.Equal(fileType.Id, _fileTypeDao.FindByName("pdf").Id);
        Assert.Null(_fileTypeDao.FindByName("tif"));
    }
}
