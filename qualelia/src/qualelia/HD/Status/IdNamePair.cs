/*
 * Immutable pair of an integer id and a name, set once by the constructor and read through
 * properties.
 */
using qualelia.HD.Client.Interfaces;
using qualelia.HD.Common;

namespace qualelia.HD.Status
{
    internal class IdNamePair
    {
        private readonly string name;
        private readonly int id;

        public string Name { get { return name; } }
        public int Id { get { return id; } }

        public IdNamePair(int id, string name) { this.id = id; this.name = name; }
    }
}
