/*
 * Moves an order through its lifecycle, with each protected helper changing the state only from
 * one expected earlier state and then passing the order to Save.
 */
namespace Debugging
{
    public class Order
    {
        /// <summary>
        /// Starts as Draft, the enum's zero value, until something sets it.
        /// </summary>
        private OrderStateEnum _orderState;

        public OrderStateEnum OrderState
        {
            get { return _orderState; }
            set { _orderState = value; }
        }

        public Order()
        {

        }

        public void Save(Order order)
        {

        }

        protected void SaveOrder(Order order)
        {
            // An order already past Draft keeps its state, but it is still saved.
            if (order.OrderState == OrderStateEnum.Draft)
                order.OrderState = OrderStateEnum.NewOrder; 
            Save(order);
        }

        protected void CancelOrder(Order order)
        {
            // Cancelled and Confirmed can be reached only from NewOrder, so neither one can
            // overwrite the other.
            if (order.OrderState == OrderStateEnum.NewOrder)
                order.OrderState = OrderStateEnum.Cancelled;
            Save(order);
        }

        protected void ConfirmOrder(Order order)
        {
            if (order.OrderState == OrderStateEnum.NewOrder)
                order.OrderState = OrderStateEnum.Confirmed;
            Save(order);
        }
    }
    public enum OrderStateEnum
    {
        Draft,
        NewOrder,
        Cancelled,
        Confirmed
    }
}
