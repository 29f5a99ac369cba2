using System;
using Debugging;

namespace OrderExample
{
	/// <summary>
	/// Walks orders through their states by the Order's own protected methods and prints each state.
	/// </summary>
	internal sealed class Program : Order
	{
		private static void Main()
		{
			Program clerk = new Program();
			Order order = new Order();
			Console.WriteLine("new order: " + order.OrderState);
			clerk.SaveOrder(order);
			Console.WriteLine("saved: " + order.OrderState);
			clerk.ConfirmOrder(order);
			Console.WriteLine("confirmed: " + order.OrderState);
			clerk.CancelOrder(order);
			Console.WriteLine("cancel after confirm: " + order.OrderState);

			Order other = new Order();
			clerk.SaveOrder(other);
			clerk.CancelOrder(other);
			Console.WriteLine("another order, saved then cancelled: " + other.OrderState);
		}
	}
}
