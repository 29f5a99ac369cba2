/*
 * Drives the diagram tool that draws Transition links between states. The connect action hands out
 * one cached TransitionConnectionType. While no shape is pressed, GetCursor hit-tests the shape
 * under the mouse and asks that type whether a connection could start there, showing the No cursor
 * if it cannot. CanCreateConnection and CreateConnection first map compartments and pass-through
 * swimlanes to their parent shape, and use the shape itself when it has no model element. They
 * then defer to TransitionBuilder for the acceptance rules and for creating the link.
 */
using System;
using System.Windows.Forms;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace Company.LanguageSM
{
	/// <summary>
	/// ConnectAction that creates Transition relationships between states on the diagram.
	/// </summary>
	internal class TransitionConnectAction : ConnectAction
	{
		private ConnectionType[] connectionTypes;

		/// <summary>
		/// Constructs a new TransitionConnectAction for the given Diagram.
		/// </summary>
		public TransitionConnectAction(Diagram diagram)
			: base(diagram, true)
		{
		}

		/// <summary>
		/// Shows the "not allowed" cursor when the shape under the mouse cannot start a connection.
		/// </summary>
		public override Cursor GetCursor(Cursor currentCursor, DiagramClientView diagramClientView, PointD mousePosition)
		{
			// Checks only while no shape is pressed and the cursor is not already No; otherwise
			// the base cursor applies.
			if (this.MouseDownHitShape == null && currentCursor != Cursors.No)
			{
				DiagramHitTestInfo hitTestInfo = new DiagramHitTestInfo(diagramClientView);
				this.Diagram.DoHitTest(mousePosition, hitTestInfo);
				ShapeElement shape = hitTestInfo.HitDiagramItem.Shape;
				// A null target makes CanCreateConnection test the shape only as a source, through
				// TransitionBuilder.CanAcceptSource; for example, a Final state gives the No
				// cursor.
				ConnectionType connectionType = GetConnectionTypes(shape, null)[0];
				string warningString = string.Empty;
				if (!connectionType.CanCreateConnection(shape, null, ref warningString))
				{
					return Cursors.No;
				}
			}
			return base.GetCursor(currentCursor, diagramClientView, mousePosition);
		}

		/// <summary>
		/// Returns the Transition connection type.
		/// </summary>
		protected override ConnectionType[] GetConnectionTypes(ShapeElement sourceShapeElement, ShapeElement targetShapeElement)
		{
			// The array is built once per action and reused for every source and target pair,
			// since the arguments are never consulted.
			if (this.connectionTypes == null)
			{
				this.connectionTypes = new ConnectionType[] { new TransitionConnectionType() };
			}
			return this.connectionTypes;
		}

		private class TransitionConnectionTypeBase : ConnectionType
		{
			protected TransitionConnectionTypeBase()
				: base()
			{
			}

			/// <summary>
			/// A click on a compartment, or on a swimlane that forwards drag-drop to its parent,
			/// counts as a click on the parent shape; other shapes pass through unchanged.
			/// </summary>
			private static ShapeElement RemovePassThroughShapes(ShapeElement shape)
			{
				if (shape is Compartment)
				{
					return shape.ParentShape;
				}
				SwimlaneShape swimlane = shape as SwimlaneShape;
				if (swimlane != null && swimlane.ForwardDragDropToParent)
				{
					return shape.ParentShape;
				}
				return shape;
			}

			/// <summary>
			/// Checks whether a Transition can be created between the elements behind the given shapes.
			/// </summary>
			public override bool CanCreateConnection(ShapeElement sourceShapeElement, ShapeElement targetShapeElement, ref string connectionWarning)
			{
				if (sourceShapeElement == null) throw new ArgumentNullException("sourceShapeElement");
				sourceShapeElement = RemovePassThroughShapes(sourceShapeElement);
				ModelElement sourceElement = sourceShapeElement.ModelElement;
				// A shape with no model element acts as its own element, which TransitionBuilder
				// then rejects because it is not a State.
				if (sourceElement == null) sourceElement = sourceShapeElement;
				ModelElement targetElement = null;
				if (targetShapeElement != null)
				{
					targetShapeElement = RemovePassThroughShapes(targetShapeElement);
					targetElement = targetShapeElement.ModelElement;
					if (targetElement == null) targetElement = targetShapeElement;
				}

				bool canConnect = base.CanCreateConnection(sourceShapeElement, targetShapeElement, ref connectionWarning);
				if (canConnect)
				{
					if (targetShapeElement == null)
					{
						return TransitionBuilder.CanAcceptSource(sourceElement);
					}
					return TransitionBuilder.CanAcceptSourceAndTarget(sourceElement, targetElement);
				}
				return canConnect;
			}

			/// <summary>
			/// This always returns true, so acceptance rests on CanCreateConnection alone.
			/// </summary>
			public override bool IsValidSourceAndTarget(ShapeElement sourceShapeElement, ShapeElement targetShapeElement)
			{
				return true;
			}

			/// <summary>
			/// Creates a Transition between the elements behind the given shapes.
			/// </summary>
			public override void CreateConnection(ShapeElement sourceShapeElement, ShapeElement targetShapeElement, PaintFeedbackArgs paintFeedbackArgs)
			{
				if (sourceShapeElement == null) throw new ArgumentNullException("sourceShapeElement");
				if (targetShapeElement == null) throw new ArgumentNullException("targetShapeElement");
				sourceShapeElement = RemovePassThroughShapes(sourceShapeElement);
				targetShapeElement = RemovePassThroughShapes(targetShapeElement);
				ModelElement sourceElement = sourceShapeElement.ModelElement;
				if (sourceElement == null) sourceElement = sourceShapeElement;
				ModelElement targetElement = targetShapeElement.ModelElement;
				if (targetElement == null) targetElement = targetShapeElement;
				// Connect checks the pair again and throws InvalidOperationException if it is
				// refused, for example when a transition already links the same two states.
				TransitionBuilder.Connect(sourceElement, targetElement);
			}
		}

		private class TransitionConnectionType : TransitionConnectionTypeBase
		{
			public TransitionConnectionType()
				: base()
			{
			}
		}
	}
}
