/*
 * Carries an old and a new value. The int constructor widens both to double, so readers always see
 * doubles.
 */
namespace Rensato.Caldavio.Ui.Controls {
	using System;

	public class SeriesEventArgs : EventArgs {
		private readonly double oldValue;
		private readonly double newValue;

		public SeriesEventArgs(int oldValue, int newValue) {
			this.oldValue = oldValue;
			this.newValue = newValue;
		}

		public SeriesEventArgs(double oldValue, double newValue) {
			this.oldValue = oldValue;
			this.newValue = newValue;
		}

		public double OldValue {
			get { return oldValue; }
		}

		public double NewValue {
			get { return newValue; }
		}
	}
}
