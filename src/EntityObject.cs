/*
 * Defines entities sharing an Id and removal flag; a FileType references an Extension, which
 * references a Worker.
 */
using System;

namespace PELDEBEX.ServerCluster.EntityObject
{
    public abstract class EntityObject
    {
        public Guid Id { get; set; }
        public bool IsRemoved { get; set; }

        /// <summary>
        /// Shallow: a copied FileType or Extension shares its referenced parent object.
        /// </summary>
        internal EntityObject Copy()
        {
            return (EntityObject)MemberwiseClone();
        }
    }

    public class Worker : EntityObject
    {
    }

    public class Extension : EntityObject
    {
        public Worker Worker { get; set; }
    }

    public class FileType : EntityObject
    {
        public string ExtName { get; set; }
        public Extension Extension { get; set; }
    }
}
