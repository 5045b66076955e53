/*
 * Provides a general object whose type tag is chosen at construction instead of being fixed per
 * class. It also defines DbTag, a serializable wrapper around a database tag string whose ToString
 * returns the raw tag.
 */
namespace SelviVio
{
    using System;

    [Serializable]
    public class Dba : MelrefenObject
    {
        private readonly TypeId _type;

        public Dba(string DatabaseTag, TypeId type) : base(DatabaseTag) 
        { 
            this._type = type;
        }

        public override TypeId Type
        {
            get
            {
                return _type;
            }
        }


        public override MelrefenObjectId GetId()
        {
            throw new NotImplementedException();
        }
    }

    [Serializable]
    public class DbTag
    {
        public string Tag { get; set; }

        public DbTag(string DbTag) { Tag = DbTag; }

        public override string ToString()
        {
            return Tag;
        }
    }
}
