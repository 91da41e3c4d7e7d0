/*
 * Holds the double values of one Series. Add, Remove and Insert each call the owner's Refresh,
 * which raises RequestRefresh and repaints the graph.
 */
namespace Rensato.Caldavio.Ui.Controls {
	using System;
	using System.Collections;

	public class ValueCollection : CollectionBase, IDisposable {
		private readonly Series series;

		public ValueCollection(Series series) {
			this.series = series;
		}

		public double this[int index] {
			get { return (double)List[index]; }
		}

		public bool Contain(double value) {
			return List.Contains(value);
		}

		public int Add(double value) {
			var result = List.Add(value);
			series.Refresh();
			return result;
		}

		public void Remove(double value) {
			// Only the first equal value is removed. An absent value changes nothing and triggers
			// no refresh.
			var index = List.IndexOf(value);
			if(-1 != index) {
				List.Remove(value);
				series.Refresh();
			}
		}

		public void Insert(int index, double value) {
			List.Insert(index, value);
			series.Refresh();
		}

		public int IndexOf(double value) {
			return List.IndexOf(value);
		}

		#region implementing IDisposable

		public void Dispose() {
			Clear();
		}

		#endregion
	}
}
