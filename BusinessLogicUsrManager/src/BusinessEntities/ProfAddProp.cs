using System.Collections.Generic;

namespace BusinessEntities.UsrManager.ProfAddProp
{
    /// <summary>
    /// Group of extended properties.
    /// </summary>
    public class ExtPropBE
    {
        public string GrpId { get; set; }
        public string GrpDescription { get; set; }
        public List<ItemBE> ItemCollection { get; set; }
    }

    /// <summary>
    /// Item of a group, also used for id and description lists.
    /// </summary>
    public class ItemBE
    {
        public string ItemId { get; set; }
        public string ItemDescription { get; set; }
        public string ItemValue { get; set; }
    }
}
