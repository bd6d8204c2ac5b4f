/*
 * Carries a Size and the amount of space left available, both fixed at construction and exposed
 * read-only.
 */
using System;
using System.Windows;

namespace DevExpress.Windows.Controls.Internal {
	public class AgFreeSpaceAvailableEventArgs : EventArgs {
		Size finalSize;
		double sizeAvailable;
		public AgFreeSpaceAvailableEventArgs(Size finalSize, double sizeAvailable) {
			this.finalSize = finalSize;
			this.sizeAvailable = sizeAvailable;
		}

		public Size FinalSize { get { return finalSize; } }
		public double SizeAvailable { get { return sizeAvailable; } }
	}
}
