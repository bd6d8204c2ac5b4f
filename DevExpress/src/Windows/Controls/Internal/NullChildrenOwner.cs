/*
 * Adapts a plain Panel to IChildrenOwner: Children returns the panel's own collection, and
 * UpdateChildren does nothing because there is no separate view to refresh.
 */
using System.Collections.Generic;
using System.Windows;

namespace DevExpress.Windows.Controls.Internal {
	#region NullChildrenOwner
	public class NullChildrenOwner : IChildrenOwner {
		readonly System.Windows.Controls.Panel owner;
		public NullChildrenOwner(System.Windows.Controls.Panel owner) {
			this.owner = owner;
		}
		#region IChildrenOwner Members

		IList<UIElement> IChildrenOwner.Children {
			get { return this.owner.Children; }
		}

		void IChildrenOwner.UpdateChildren() {
		}

		#endregion
	}
	#endregion
}
