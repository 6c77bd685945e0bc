/*
 * Names the non-printable OrderStatusID values and the OperatorStatusID steps; the printable
 * statuses 0, 3 and 5 have no members here.
 */
namespace Torvoza.Kingshop.Agent
{
    /// <summary>
    /// 零售订单状态（OrderStatusID）；0 正常、3 已审核、5 预售为可打单的状态
    /// </summary>
    public enum OrderStatus
    {
        OrderClose = 1,
        OrderLock = 2,
        OrderRefused = 4,
        OrderAssociateRefused = 6,
        OrderStockOut = 7
    }

    /// <summary>
    /// 零售订单操作状态（OperatorStatusID）
    /// </summary>
    public enum OperatorStatus
    {
        NoHandle = 0,
        PickingCompleted = 1,
        AlreadyPrint = 2,
        AlreadyShip = 3
    }
}
