// Stand-in for the outside entities library that ProfAddPropsBL.cs imports: a plain collection of
// extended property groups with their items, holding only the members this project uses.
using System.Collections.Generic;

namespace JALREVIK.BPMSuite.Common.Entities.UserManagerExtProp
{
    /// <summary>
    /// Extended property groups handed to the data layer.
    /// </summary>
    public class ExtPropCollection : List<ExtProp>
    {
    }

    /// <summary>
    /// One group of extended properties.
    /// </summary>
    public class ExtProp
    {
        public string GrpId { get; set; }
        public string GrpDescription { get; set; }
        public List<ExtPropItem> Items { get; set; }
    }

    /// <summary>
    /// One item of a group with its value.
    /// </summary>
    public class ExtPropItem
    {
        public string ItemId { get; set; }
        public string ItemDescription { get; set; }
        public string ItemValue { get; set; }
    }
}
