/*
 * Data-access classes for extensions, file types and workers, each built on the generic entity
 * DAO. Saving or updating a file type first saves its extension when the extension's Id is empty,
 * and saving an extension does the same for its worker, so a new chain is stored from worker up to
 * file type. Deletion is a soft delete: the entity is reloaded by Id, flagged IsRemoved and passed
 * to Update, and LoadAll leaves flagged rows out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PELDEBEX.ServerCluster.EntityObject;

namespace PELDEBEX.ServerCluster.Rip.PrintManager
{
    public class ExtensionDao : EntityObjectDao<Extension>, IExtensionDao
    {
        private readonly WorkerDao _workerDao;

        public ExtensionDao(WorkerDao workerDao)
        {
            _workerDao = workerDao;
        } 

        public ExtensionDao(){}

        /// <summary>
        /// A worker whose Id is still Guid.Empty is saved through the worker DAO before the
        /// extension itself is saved; the same extension instance is returned.
        /// </summary>
        public override Extension Save(Extension extension)
        {
            if(extension.Worker.Id==Guid.Empty)
                _workerDao.Save(extension.Worker);
            base.Save(extension);
            return extension;
        }

        /// <summary>
        /// Applies the same worker check as Save, then hands the extension to the base
        /// SaveOrUpdate.
        /// </summary>
        public override void Update(Extension extension)
        {
            if (extension.Worker.Id == Guid.Empty)
                _workerDao.Save(extension.Worker);
            base.SaveOrUpdate(extension);
        }

        public override IList<Extension> LoadAll()
        {
            return GetQueryable().Where(entity => !entity.IsRemoved).ToList();
        }

        /// <summary>
        /// The reloaded copy, not the argument, is flagged and updated; if no extension has that
        /// Id, nothing happens.
        /// </summary>
        public override void Delete(Extension extension)
        {
            Extension eEntity = Load(extension.Id);
            if (eEntity != null)
            {
                eEntity.IsRemoved = true;
                Update(eEntity);
            }
        }
    }

    public class FileTypeDao : EntityObjectDao<FileType>, IFileTypeDao
    {
        private readonly ExtensionDao _extensionDao;

        public FileTypeDao()
        {
        }

        public FileTypeDao(ExtensionDao extensionDao)
        {
            _extensionDao = extensionDao;
        }

        public override FileType Save(FileType fileType)
        {
            if(fileType.Extension.Id==Guid.Empty)
                _extensionDao.Save(fileType.Extension);
            base.Save(fileType);
            return fileType;
        }

        public override void Update(FileType fileType)
        {
            if (fileType.Extension.Id == Guid.Empty)
                _extensionDao.Save(fileType.Extension);
            base.SaveOrUpdate(fileType);
        }

        public override IList<FileType> LoadAll()
        {
            return GetQueryable().Where(entity => !entity.IsRemoved).ToList();
        }

        /// <summary>
        /// Compares ExtName exactly and returns the first match or null; removed file types are not
        /// filtered out here, unlike LoadAll.
        /// </summary>
        public FileType FindByName(string name)
        {
            return GetQueryable().FirstOrDefault(entity => entity.ExtName == name);
        }

        public override void Delete(FileType fileType)
        {
            FileType fEntity = Load(fileType.Id);
            if (fEntity != null)
            {
                fEntity.IsRemoved = true;
                Update(fEntity);
            }
        }
    }

    public class WorkerDao : EntityObjectDao<Worker>, IWorkerDao
    {
        public WorkerDao()
        {
        }

        public override IList<Worker> LoadAll()
        {
            return GetQueryable().Where(entity => !entity.IsRemoved).ToList();
        }

        /// <summary>
        /// Same soft delete as the other DAOs: the Worker row stays stored with IsRemoved set.
        /// </summary>
        public override void Delete(Worker worker)
        {
            Worker wEntity = Load(worker.Id);
            if (wEntity != null)
            {
                wEntity.IsRemoved = true;
                Update(wEntity);
            }
        }
    }
}
