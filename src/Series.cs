/*
 * A titled, coloured run of values kept in a ValueCollection that points back to this series.
 * Setting Color or adding, removing or inserting an item calls Refresh, which raises
 * RequestRefresh. SeriesCollection listens to that event, so the owning graph repaints. Title,
 * Description, FillArea, RuleId and Uid are plain stored values that raise nothing.
 */
namespace Rensato.Caldavio.Ui.Controls {
	using System;
	using System.Drawing;

	public class Series : IDisposable {
		#region fields

		private readonly ValueCollection items;
		private bool fillArea;

		#region ctor

		/// <summary>
		/// Chains to the titled constructor, so items is always created.
		/// </summary>
		public Series() : this(string.Empty) { }

		#endregion

		#endregion

		#region events

		public event EventHandler RequestRefresh;

		#endregion

		#region properties

		private string title = string.Empty;

		public string Title {
			get { return title; }
			set { title = value; }
		}

		public bool FillArea {
			get { return fillArea; }
			set { fillArea = value; }
		}


		private Color color = Color.Black;

		private string description = string.Empty;

		private string uid;
		private string ruleId;

		public string Description {
			get { return description; }
			set { description = value; }
		}

		public Color Color {
			get { return color; }
			set {
				color = value;
				Refresh();
			}
		}

		public ValueCollection Items {
			get { return items; }
		}

		#endregion

		#region ctor

		public Series(string title) {
			this.title = title;
			items = new ValueCollection(this);
		}

		#endregion

		#region methods

		public void Refresh() {
			if(RequestRefresh != null)
				RequestRefresh(this, new EventArgs());
		}

		public string RuleId {
			get {
				return ruleId;
			}
			set {
				ruleId = value;
			}
		}

		#endregion

		#region implementing IDisposable

		/// <summary>
		/// Empties the value list.
		/// </summary>
		public void Dispose() {
			if(items != null)
				items.Dispose();
		}

		#endregion
		public string Uid {
			get { return uid; }
			set { uid = value; }
		}
	}
}
