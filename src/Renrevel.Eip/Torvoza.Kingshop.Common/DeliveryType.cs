namespace Torvoza.KingShop.BLL
{
    /// <summary>
    /// The explicit numbers are the int values of each member, so keep them fixed when adding or
    /// reordering members.
    /// </summary>
    public enum DeliveryType
    {
        /// <summary>
        /// 自提
        /// </summary>
        Vjia_Send_BYSelf=0,
        /// <summary>
        /// V+自动发货
        /// </summary>
        Vjia_Send_Auto=1,
        /// <summary>
        /// 京东送货上楼
        /// </summary>
        JD_Send_SOPL=2,
        /// <summary>
        /// 京东送货到楼下
        /// </summary>
        JD_Send_SOP=3,
        /// <summary>
        /// 京东自提
        /// </summary>
        JD_Send_LBP = 4
    }
}
