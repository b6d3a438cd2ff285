using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Models
{
    /// <summary>
    /// The details of one record, stored as JSON in the details file. The contract names set the
    /// JSON member names.
    /// </summary>
    [DataContract(Name = "Project", Namespace = "")]
    public class Project
    {
        [DataMember(Name = "Tags")]
        public List<Detail> Tags = new List<Detail>();

        [DataMember(Name = "Sections")]
        public List<Section> Sections = new List<Section>();

        [DataMember(Name = "Bundles")]
        public List<Bundle> Bundles = new List<Bundle>();
    }

    /// <summary>
    /// One use of a field or object; Line is the absolute line number of the use.
    /// </summary>
    [DataContract(Name = "Detail", Namespace = "")]
    public class Detail
    {
        [DataMember(Name = "Key")]
        public string Key;

        [DataMember(Name = "Size")]
        public int Size;

        [DataMember(Name = "Value")]
        public string Value;

        [DataMember(Name = "Flags")]
        public int Line;
    }

    /// <summary>
    /// Line is the absolute line number where the item starts.
    /// </summary>
    [DataContract(Name = "ItemBase", Namespace = "")]
    public class ItemBase
    {
        [DataMember(Name = "Priority")]
        public int Line;
    }

    [DataContract(Name = "Section", Namespace = "")]
    public class Section : ItemBase
    {
        [DataMember(Name = "Index")]
        public int Index;

        [DataMember(Name = "Name")]
        public string Name;

        [DataMember(Name = "Details")]
        public List<Detail> Details = new List<Detail>();

        public string Describe()
        {
            return Name;
        }
    }

    [DataContract(Name = "Bundle", Namespace = "")]
    public class Bundle : ItemBase
    {
        [DataMember(Name = "Name")]
        public string Name;

        [DataMember(Name = "Label")]
        public List<Detail> Details = new List<Detail>();

        /// <summary>
        /// The name with the number of its details. Example: "Posting (3)".
        /// </summary>
        public string Total()
        {
            return Name + " (" + Details.Count + ")";
        }
    }
}
