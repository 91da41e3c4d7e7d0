namespace Rensato.Caldavio.Ui.Controls {
	using System;
	using System.Collections;

	/// <summary>
	/// Every change made through this collection repaints the owning graph, and also refreshes
	/// x-axis labels when the owner is a BaseGraph.
	/// </summary>
	public class SeriesCollection : CollectionBase, IDisposable {
		private readonly IGraph graph;

		public SeriesCollection(IGraph graph) {
			this.graph = graph;
		}

		public Series this[int index] {
			get { return (Series)List[index]; }
		}

		public bool Contain(Series series) {
			return List.Contains(series);
		}

		public int Add(Series series) {
			var result = List.Add(series);
			series.RequestRefresh += OnSeriesRequestRefresh;
			UpdateGraph();
			return result;
		}

		public void Remove(Series series) {
			var index = List.IndexOf(series);
			if(-1 != index) {
				List.Remove(series);
				series.RequestRefresh -= OnSeriesRequestRefresh;
				UpdateGraph();
			}
		}

		public void Insert(int index, Series series) {
			List.Insert(index, series);
			series.RequestRefresh += OnSeriesRequestRefresh;
			UpdateGraph();
		}

		public int IndexOf(Series series) {
			return List.IndexOf(series);
		}

		/// <summary>
		/// Clear goes through CollectionBase, so this hook is the only place it can trigger a
		/// repaint. It runs once the list is empty, so the labels are rebuilt without the series.
		/// </summary>
		protected override void OnClearComplete() {
			base.OnClearComplete();
			UpdateGraph();
		}

		/// <summary>
		/// A series asks for a repaint when its colour or values change.
		/// </summary>
		void OnSeriesRequestRefresh(object sender, EventArgs e) {
			UpdateGraph();
		}

		void UpdateGraph() {
			{
				if(graph is BaseGraph)
					((BaseGraph)graph).UpdateXAxisLabels();
			}

			graph.Invalidate();
		}

		#region implementing IDisposable

		/// <summary>
		/// Disposing only clears the list; the contained series are not disposed.
		/// </summary>
		public void Dispose() {
			Clear();
		}

		#endregion
	}
}
