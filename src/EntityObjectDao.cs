using System;
using System.Collections.Generic;
using System.Linq;

namespace PELDEBEX.ServerCluster.EntityObject
{
    /// <summary>
    /// Keeps shallow copies of the stored entities in memory, keyed by Id; a new entity
    /// (Id == Guid.Empty) gets a new Id on the caller's object when it is stored.
    /// </summary>
    public abstract class EntityObjectDao<T> where T : EntityObject
    {
        private readonly Dictionary<Guid, T> _entities = new Dictionary<Guid, T>();

        public virtual T Save(T entity)
        {
            SaveOrUpdate(entity);
            return entity;
        }

        public virtual void Update(T entity)
        {
            SaveOrUpdate(entity);
        }

        public void SaveOrUpdate(T entity)
        {
            if (entity.Id == Guid.Empty)
                entity.Id = Guid.NewGuid();
            _entities[entity.Id] = (T)entity.Copy();
        }

        public T Load(Guid id)
        {
            T entity;
            return _entities.TryGetValue(id, out entity) ? (T)entity.Copy() : null;
        }

        protected IQueryable<T> GetQueryable()
        {
            return _entities.Values.Select(entity => (T)entity.Copy()).AsQueryable();
        }

        public abstract IList<T> LoadAll();

        public abstract void Delete(T entity);
    }
}
