/*
 * Pairs a name string with a GrxCAD database ObjectId in a small, mutable value type.
 */
using GrxCAD.DatabaseServices;

namespace fendania
{
    public struct LinetypeA
    {
        public LinetypeA(string name, ObjectId id) { 
            Name = name;
            ObjectId = id;
        }
        public string Name { get; set; }
        public ObjectId ObjectId { get; set; }

    }
}
