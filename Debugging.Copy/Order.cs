/*
 * Order objects move through a small state machine: saving a draft makes it a new order, and only
 * a new order can be cancelled or confirmed. Each transition method then hands the order to Save,
 * whether or not its state changed.
 */
namespace Debugging {
    public class Order {

        public OrderStateEnum OrderState { get; set; }

        //methods
        public Order() {
        }

        public void Save(Order order) {
        }

        /// <summary>
        /// Orders that are not drafts keep their state but are still passed to Save.
        /// </summary>
        protected void SaveOrder(Order order) {
            if (order.OrderState == OrderStateEnum.Draft)
                order.OrderState = OrderStateEnum.NewOrder;

            this.Save(order);
        }

        protected void CancelOrder(Order order) {

            // Any other state is left unchanged, so a confirmed order stays confirmed here.
            if (order.OrderState == OrderStateEnum.NewOrder)
                order.OrderState = OrderStateEnum.Cancelled;

            this.Save(order);
        }


        protected void ConfirmOrder(Order order) {
            if (order.OrderState == OrderStateEnum.NewOrder)
                order.OrderState = OrderStateEnum.Confirmed;

            this.Save(order);
        }

    }

    /// <summary>
    /// The explicit int values fix each state's numeric form.
    /// </summary>
    public enum OrderStateEnum : int {
        Draft = 0,
        NewOrder = 1,
        Cancelled = 2,
        Confirmed = 3,
    }
}
