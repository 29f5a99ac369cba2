/*
 * Reattaches or removes the connector shapes of a Transition whose link end changes. For each
 * presentation of the link that is a BinaryLinkShape on a LanguageSMDiagram, it asks the diagram
 * for the source and target node shapes and sets the connector's ends to them. The connector is
 * deleted when the new role player is null or either end shape is not found.
 */
using System;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using System.Windows.Forms;

namespace Company.LanguageSM
{
	/// <summary>
	/// Keeps connector shape attached to shapes
	/// </summary>
	[RuleOn(typeof(Transition), FireTime=TimeToFire.TopLevelCommit, Priority=300100, InitiallyDisabled=true)]
	internal sealed class ConnectorRolePlayerChanged : RolePlayerChangeRule
	{
		/// <summary>
		/// Called by the rules engine to invoke the action of the change rule on Transition
		/// </summary>
		public override void RolePlayerChanged(RolePlayerChangedEventArgs e)
		{
			if (e == null) throw new ArgumentNullException("e");

			// get all views of this connection
			System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.VisualStudio.Modeling.Diagrams.PresentationViewsSubject> views = PresentationViewsSubject.GetLinksToPresentation(e.ElementLink);

			// update the links
			foreach (Microsoft.VisualStudio.Modeling.Diagrams.PresentationViewsSubject presViews in views)
			{
				BinaryLinkShape linkShape = presViews.Presentation as BinaryLinkShape;
				if (linkShape != null)
				{
					LanguageSMDiagram diagram = linkShape.Diagram as LanguageSMDiagram;
					if (diagram != null)
					{
						if (e.NewRolePlayer != null)
						{
							NodeShape sourceShape;
							NodeShape targetShape;
							diagram.GetSourceAndTargetForConnector(linkShape, out sourceShape, out targetShape);
							if (sourceShape != null && targetShape != null)
							{
								// Each end is set only when it differs from the shape found, so an
								// end that already matches is left as it is.
								if (!object.Equals(sourceShape, linkShape.FromShape))
								{
									linkShape.FromShape = sourceShape;
								}
								if (!object.Equals(linkShape.ToShape, targetShape))
								{
									linkShape.ToShape = targetShape;
								}
							}
							else
							{
								// A connector cannot be drawn without both end shapes, so it is
								// deleted here.
								linkShape.Delete();
							}
						}
						else
						{
							linkShape.Delete();
						}
					}
				}
			}
		}
	}
}
