/*
 * Tests the Order's state changes through Clerk, a subclass that exposes the protected SaveOrder,
 * ConfirmOrder and CancelOrder and applies them to another Order passed in. Saving moves Draft to
 * NewOrder, and a NewOrder can then be confirmed or cancelled; calls in any other state leave the
 * state as it was.
 */
using Debugging;
using Xunit;

namespace Debugging.Tests
{
	/// <summary>
	/// The Order's methods are protected: a subclass reaches them as the program's own code would.
	/// </summary>
	public class OrderTests
	{
		private sealed class Clerk : Order
		{
			/// <summary>
			/// Clerk is an Order itself but acts only on the order it is given.
			/// </summary>
			public void DoSave(Order order) { SaveOrder(order); }
			public void DoConfirm(Order order) { ConfirmOrder(order); }
			public void DoCancel(Order order) { CancelOrder(order); }
		}

		[Fact]
		public void OrderMovesFromDraftThroughNewOrderToConfirmedOrCancelled()
		{
			Clerk clerk = new Clerk();
			Order confirmed = new Order();
			Assert.Equal(OrderStateEnum.Draft, confirmed.OrderState);
			clerk.DoSave(confirmed);
			Assert.Equal(OrderStateEnum.NewOrder, confirmed.OrderState);
			clerk.DoConfirm(confirmed);
			Assert.Equal(OrderStateEnum.Confirmed, confirmed.OrderState);

			// Set directly to NewOrder so the cancel path is tested without saving first.
			Order cancelled = new Order { OrderState = OrderStateEnum.NewOrder };
			clerk.DoCancel(cancelled);
			Assert.Equal(OrderStateEnum.Cancelled, cancelled.OrderState);
		}

		[Fact]
		public void AnyOtherStateIsKept()
		{
			Clerk clerk = new Clerk();
			Order draft = new Order();
			// Confirming or cancelling a Draft is expected to do nothing, as saving a Confirmed
			// order is below.
			clerk.DoConfirm(draft);
			clerk.DoCancel(draft);
			Assert.Equal(OrderStateEnum.Draft, draft.OrderState);

			Order confirmed = new Order { OrderState = OrderStateEnum.Confirmed };
			clerk.DoCancel(confirmed);
			clerk.DoSave(confirmed);
			Assert.Equal(OrderStateEnum.Confirmed, confirmed.OrderState);
		}
	}
}
